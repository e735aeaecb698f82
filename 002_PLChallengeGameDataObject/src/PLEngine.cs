/*
 * Wraps the game client's calls to a JSON backend in Unity coroutines that run on one shared
 * engine object. Each request method picks a base URL through GetBraneVioURL, then builds either
 * an escaped GET query string or a POST body from GetAuthForm, and yields the WWW until the
 * transfer finishes. It then reads the body's Status through CheckStatus and hands successful
 * payloads to DataManager parsers. Progress goes out through a fixed sequence of public Action
 * fields per endpoint: StartRequest first, then CheckedStatus followed by either CheckSuccess and
 * JobComplete or CheckFail and a Json error, or else a Header or Www error when the transfer
 * fails, and CompleteRequest last. Two pieces of state are shared between requests: the last
 * chosen base URL, and a profile dictionary that LoginRequest fills and ProfileRequest consumes,
 * so the order of those two calls matters.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Sealed engine that holds the per-endpoint callback fields and the coroutine methods that fire
/// them. The constructor is public, so copies other than Instance can exist, each with its own
/// callbacks and its own profile map.
/// </summary>
public sealed class PLEngine
{
	/// <summary>
	/// Makes GetBraneVioURL choose the staging pair of base URLs when true. As a bool field it
	/// starts false, so production bases are used unless something sets it.
	/// </summary>
	private bool isStaging;

	/// <summary>
	/// Staging base for member requests, returned when isStaging is true and _isMember reads True
	/// or true. Each of the four bases ends in a slash, so the endpoint paths below, which have no
	/// leading slash, can be appended directly.
	/// </summary>
	private string braneVioStagingVipURL = "http://203.0.113.10:82/pl_api/api/";
	/// <summary>
	/// Staging base for non-member requests, returned when isStaging is true and _isMember reads
	/// False or false.
	/// </summary>
	private string braneVioStagingUserURL = "http://staging-backend.example/pl_api/api/";

	/// <summary>
	/// Production base for member requests, returned when isStaging is false and _isMember reads
	/// True or true.
	/// </summary>
	private string braneVioVipURL = "http://api.vip-server.example:81/api/";
	/// <summary>
	/// Production base for non-member requests, returned when isStaging is false and _isMember
	/// reads False or false.
	/// </summary>
	private string braneVioUserURL = "http://api.user-server.example//api/";

	/// <summary>
	/// Base URL of the most recent request. Each request method assigns it and reads it only before
	/// its first yield, so coroutines that overlap never build their URL from another request's
	/// value.
	/// </summary>
	private string braneVioURL;

	/// <summary>
	/// Shared object that callers use to attach handlers and to get coroutines. The Action fields
	/// are per-instance, so handlers attached here affect only coroutines obtained from this same
	/// object.
	/// </summary>
	public static readonly PLEngine Instance = new PLEngine();

	#region Json API
	//Login
	public Action OnLoginStartRequest = () => {
		// Each callback field starts as a lambda that calls the empty static Initialize, so the
		// request methods can invoke it without a null check and nothing happens until a caller
		// assigns or adds a handler. Initialize has to be static because instance field
		// initializers cannot call instance methods. If a field is set to null, the next request
		// throws at that call.
		Initialize();
	};
	public Action OnLoginCheckedStatus = () => {
		// Fires once a JSON body has been parsed and its Status read, before the branch on
		// success. It does not fire when the transfer itself failed.
		Initialize();
	};
	public Action OnLoginCheckSuccess = () => {
		// Fires on a Success status, before the login response is merged into profileDictionary.
		Initialize();
	};
	public Action OnLoginJobComplete = () => {
		// Fires after the merge, so a handler here can start ProfileRequest with the login data
		// already stored.
		Initialize();
	};
	public Action OnLoginCheckFail = () => {
		// Fires for any Status other than Success. OnLoginError with ErrorType.Json follows it.
		Initialize();
	};
	public Action<string, ErrorType> OnLoginError = (string empty, ErrorType error) => {
		// Error callbacks receive the message text and an ErrorType. Json carries
		// Code-ErrorMessage from the body, Header carries the response's ERROR header value, and
		// Www carries the transfer error text.
		Initialize();
	};
	public Action OnLoginCompleteRequest = () => {
		// Last callback of LoginRequest. It fires after whichever branch ran, including JSON and
		// transfer failures, which makes it the place to clear a busy indicator.
		Initialize();
	};
	/// <summary>
	/// Endpoint paths that end in ? are GET prefixes; their request methods append an escaped query
	/// string. Paths without ? are POST targets that receive a WWWForm body.
	/// </summary>
	private string loginApiUrl = "auth/login?";

	//Logout
	public Action OnLogoutStartRequest = () => {
		Initialize();
	};
	public Action OnLogoutCheckedStatus = () => {
		Initialize();
	};
	public Action OnLogoutCheckSuccess = () => {
		Initialize();
	};
	public Action OnLogoutJobComplete = () => {
		Initialize();
	};
	public Action OnLogoutCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnLogoutError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnLogoutCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path used by LogoutRequest with the same six parameters as login. A successful reply is
	/// not parsed.
	/// </summary>
	private string logoutApiUrl = "auth/logout?";

	//Button
	public Action OnButtonAvailabilityStartRequest = () => {
		Initialize();
	};
	public Action OnButtonAvailabilityCheckedStatus = () => {
		Initialize();
	};
	public Action OnButtonAvailabilityCheckSuccess = () => {
		Initialize();
	};
	public Action OnButtonAvailabilityJobComplete = () => {
		Initialize();
	};
	public Action OnButtonAvailabilityCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnButtonAvailabilityError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnButtonAvailabilityCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path whose successful reply goes whole to DataManager.ParseButtonAvailabilityData.
	/// </summary>
	private string buttonAvailabilityApiUrl = "system/function?";

	//Retrieve Stock 
	public Action OnRetrieveStockCountStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveStockCountCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveStockCountCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveStockCountJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveStockCountCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveStockCountError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveStockCountCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path whose successful reply is parsed together with the caller's _isMember string.
	/// </summary>
	private string retrieveStockCountApiUrl = "user/stock?";

	//Profile
	public Action OnProfileStartRequest = () => {
		Initialize();
	};
	public Action OnProfileCheckedStatus = () => {
		Initialize();
	};
	public Action OnProfileCheckSuccess = () => {
		Initialize();
	};
	public Action OnProfileJobComplete = () => {
		Initialize();
	};
	public Action OnProfileCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnProfileError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnProfileCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// The picture callbacks have no CheckedStatus or CheckFail entries, because
	/// RetrievePictureRequest reads no Status field from what it downloads.
	/// </summary>
	public Action OnProfilePictureStartRequest = () => {
		Initialize();
	};
	public Action OnProfilePictureSuccessfullyRequest = () => {
		Initialize();
	};
	public Action OnProfilePictureJobComplete = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnProfilePictureError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnProfilePictureCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path used by ProfileRequest. That method's success branch combines this reply with the
	/// login data held in profileDictionary.
	/// </summary>
	private string profileApiUrl = "user/profile?";

	//Retrieve Practice Details
	public Action OnRetrievePracticeDetailsStartRequest = () => {
		Initialize();
	};
	public Action OnRetrievePracticeDetailsCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrievePracticeDetailsCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrievePracticeDetailsJobComplete = () => {
		Initialize();
	};
	public Action OnRetrievePracticeDetailsCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrievePracticeDetailsError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrievePracticeDetailsCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path whose successful reply is parsed as GameType.Practice.
	/// </summary>
	private string retrievePracticeDetailsApiUrl = "game/single/detail?";

	//Play Practice Game
	public Action OnPlayPracticeGameStartRequest = () => {
		Initialize();
	};
	public Action OnPlayPracticeGameCheckedStatus = () => {
		Initialize();
	};
	public Action OnPlayPracticeGameCheckSuccess = () => {
		Initialize();
	};
	public Action OnPlayPracticeGameJobComplete = () => {
		Initialize();
	};
	public Action OnPlayPracticeGameCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnPlayPracticeGameError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnPlayPracticeGameCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target; the practice play request sends only the six auth fields.
	/// </summary>
	private string playPracticeApiUrl = "game/single/play";

	//Submit Play Practice Time
	public Action OnSubmitPlayPracticeTimeStartRequest = () => {
		Initialize();
	};
	public Action OnSubmitPlayPracticeTimeCheckedStatus = () => {
		Initialize();
	};
	public Action OnSubmitPlayPracticeTimeCheckSuccess = () => {
		Initialize();
	};
	public Action OnSubmitPlayPracticeTimeJobComplete = () => {
		Initialize();
	};
	public Action OnSubmitPlayPracticeTimeCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSubmitPlayPracticeTimeError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSubmitPlayPracticeTimeCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds totaltime to the auth fields.
	/// </summary>
	private string submitPlayPracticeTimeApiUrl = "game/single/score";


	//Play Quick Match
	public Action OnPlayQuickMatchGameStartRequest = () => {
		Initialize();
	};
	public Action OnPlayQuickMatchGameCheckedStatus = () => {
		Initialize();
	};
	public Action OnPlayQuickMatchGameheckSuccess = () => {
		Initialize();
	};
	public Action OnPlayQuickMatchGameJobComplete = () => {
		Initialize();
	};
	public Action OnPlayQuickMatchGameCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnPlayQuickMatchGameError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnPlayQuickMatchGameCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds a game field.
	/// </summary>
	private string playQuickMatchApiUrl = "game/qmatch/play";

	//Get the Quick Match Details
	public Action OnRetrieveQuickMatchDetailsStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveQuickMatchDetailsCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveQuickMatchDetailsCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveQuickMatchDetailsJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveQuickMatchDetailsCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveQuickMatchDetailsError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveQuickMatchDetailsCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path whose successful reply is parsed as GameType.QuickMatch, the same type
	/// SearchQuickMatchRequest uses.
	/// </summary>
	private string retrieveQuickMatchDetailsApiUrl = "game/qmatch/detail?";

	//Search Quick Match Game
	public Action OnSearchQuickMatchStartRequest = () => {
		Initialize();
	};
	/// <summary>
	/// SearchQuickMatchRequest invokes this field, OnSearchQuickMatchStartCheckedStatus, as its
	/// checked-status callback.
	/// </summary>
	public Action OnSearchQuickMatchStartCheckedStatus = () => {
		Initialize();
	};
	public Action OnSearchQuickMatchCheckSuccess = () => {
		Initialize();
	};
	public Action OnSearchQuickMatchJobComplete = () => {
		Initialize();
	};
	public Action OnSearchQuickMatchCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSearchQuickMatchError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSearchQuickMatchCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds gem. The reply is parsed as quick-match game data.
	/// </summary>
	private string searchQuickMatchApiUrl = "game/qmatch/findNew";

	//Submit Quick Match Game Score
	public Action OnSubmitQuickMatchScoreStartRequest = () => {
		Initialize();
	};
	public Action OnSubmitQuickMatchScoreCheckedStatus = () => {
		Initialize();
	};
	public Action OnSubmitQuickMatchScoreCheckSuccess = () => {
		Initialize();
	};
	public Action OnSubmitQuickMatchScoreJobComplete = () => {
		Initialize();
	};
	public Action OnSubmitQuickMatchScoreCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSubmitQuickMatchScoreError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSubmitQuickMatchScoreCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds game and score. The reply is not parsed.
	/// </summary>
	private string submitQuickMatchScoreApiUrl = "game/qmatch/score";

	//Retrieve All Group Challenge List
	public Action OnRetrieveGroupChallengeListStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveGroupChallengeListCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveGroupChallengeListCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveGroupChallengeListJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveGroupChallengeListCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveGroupChallengeListError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveGroupChallengeListCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path that takes page and length in its query. Successful replies are parsed as
	/// GameType.GroupChallenge.
	/// </summary>
	private string retrieveGroupChallengeListApiUrl = "game/grpchallenge/findNew?";

	//Play Group Challenge Game
	public Action OnPlayGroupChallengeGameStartRequest = () => {
		Initialize();
	};
	public Action OnPlayGroupChallengeGameCheckedStatus = () => {
		Initialize();
	};
	public Action OnPlayGroupChallengeGameCheckSuccess = () => {
		Initialize();
	};
	public Action OnPlayGroupChallengeGameJobComplete = () => {
		Initialize();
	};
	public Action OnPlayGroupChallengeGameCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnPlayGroupChallengeGameError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnPlayGroupChallengeGameCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds game. The reply is not parsed.
	/// </summary>
	private string playGroupChallengeApiUrl = "game/grpchallenge/play";

	//Submit Group Challenge Score
	public Action OnSubmitGroupChallengeScoreStartRequest = () => {
		Initialize();
	};
	public Action OnSubmitGroupChallengeScoreCheckedStatus = () => {
		Initialize();
	};
	public Action OnSubmitGroupChallengeScoreCheckSuccess = () => {
		Initialize();
	};
	public Action OnSubmitGroupChallengeScoreJobComplete = () => {
		Initialize();
	};
	public Action OnSubmitGroupChallengeScoreCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSubmitGroupChallengeScoreError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSubmitGroupChallengeScoreCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds game and score. The reply is not parsed.
	/// </summary>
	private string submitGroupChallengeScoreApiUrl = "game/grpchallenge/score";

	//Retrieve Tournament Status
	public Action OnRetrieveTournamentStatusStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveTournamentStatusCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveTournamentStatusCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveTournamentStatusJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveTournamentStatusCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveTournamentStatusError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveTournamentStatusCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path that takes a page parameter. Successful replies are parsed as GameType.Tournament.
	/// </summary>
	private string retrieveTournamentStatusApiUrl = "game/tournament/detail?";

	//Play Tournament Game
	public Action OnPlayTournamentGameStartRequest = () => {
		Initialize();
	};
	public Action OnPlayTournamentGameCheckedStatus = () => {
		Initialize();
	};
	public Action OnPlayTournamentGameCheckSuccess = () => {
		Initialize();
	};
	public Action OnPlayTournamentGameJobComplete = () => {
		Initialize();
	};
	public Action OnPlayTournamentGameCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnPlayTournamentGameError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnPlayTournamentGameCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target that sends only the auth fields.
	/// </summary>
	private string playTournamentApiUrl = "game/tournament/play";

	//Submit Tournament Score
	public Action OnSubmitTournamentScoreStartRequest = () => {
		Initialize();
	};
	public Action OnSubmitTournamentScoreCheckedStatus = () => {
		Initialize();
	};
	public Action OnSubmitTournamentScoreCheckSuccess = () => {
		Initialize();
	};
	public Action OnSubmitTournamentScoreJobComplete = () => {
		Initialize();
	};
	public Action OnSubmitTournamentScoreCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSubmitTournamentScoreError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSubmitTournamentScoreCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds score but no game id.
	/// </summary>
	private string submitTournamentScoreApiUrl = "game/tournament/score";

	//Retrieve News
	public Action OnRetrieveNewsStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveNewsCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveNewsCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveNewsJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveNewsCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveNewsError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveNewsCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path that also sends lang. Successful replies go to ParseNewsData.
	/// </summary>
	private string retrieveNewsApiUrl = "misc/news/findNew?";

	//Retrieve Notification
	public Action OnRetrieveNotificationStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveNotificationError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveNotificationCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path that also sends lang. Successful replies go to ParseNotificationListData.
	/// </summary>
	private string retrieveNotificationApiUrl = "misc/notification/findNew?";

	//Retrieve Notification Data
	public Action OnRetrieveNotificationDataStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationDataCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationDataCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationDataJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveNotificationDataCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveNotificationDataError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveNotificationDataCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds notificationid. Successful replies go to ParseNotificationData.
	/// </summary>
	private string retrieveNotificationDataApiUrl = "misc/notification/read";

	//Retrieve History
	public Action OnRetrieveHistoryStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveHistoryCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveHistoryCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveHistoryJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveHistoryCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveHistoryError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveHistoryCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path with page and length. Successful replies go to ParseHistoryData.
	/// </summary>
	private string retrieveHistoryApiUrl = "user/history?";

	//Retrieve Friend List
	public Action OnRetrieveFriendListStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveFriendListCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveFriendListCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveFriendListJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveFriendListCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveFriendListError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveFriendListCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path used by both RetrieveFriendListRequest and RetrieveFriendRankPageRequest. Both pass
	/// the reply to ParseFriendData.
	/// </summary>
	private string retrieveFriendApiUrl = "friend/list?";

	//Add Friend
	public Action OnAddFriendStartRequest = () => {
		Initialize();
	};
	public Action OnAddFriendCheckedStatus = () => {
		Initialize();
	};
	public Action OnAddFriendCheckSuccess = () => {
		Initialize();
	};
	public Action OnAddFriendJobComplete = () => {
		Initialize();
	};
	public Action OnAddFriendCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnAddFriendError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnAddFriendCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds userid.
	/// </summary>
	private string addFriendApiUrl = "friend/add";

	//Delete Friend
	public Action OnDeleteFriendStartRequest = () => {
		Initialize();
	};
	public Action OnDeleteFriendCheckedStatus = () => {
		Initialize();
	};
	public Action OnDeleteFriendCheckSuccess = () => {
		Initialize();
	};
	public Action OnDeleteFriendJobComplete = () => {
		Initialize();
	};
	public Action OnDeleteFriendCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnDeleteFriendError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnDeleteFriendCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds userid.
	/// </summary>
	private string deleteFriendApiUrl = "friend/delete";

	//Search User
	public Action OnSearchUserStartRequest = () => {
		Initialize();
	};
	public Action OnSearchUserCheckedStatus = () => {
		Initialize();
	};
	public Action OnSearchUserCheckSuccess = () => {
		Initialize();
	};
	public Action OnSearchUserJobComplete = () => {
		Initialize();
	};
	public Action OnSearchUserCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnSearchUserError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnSearchUserCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path with page, length and keyword. Only the reply's UserList array is handed to the
	/// parser.
	/// </summary>
	private string searchUserApiUrl = "user/search?";

	//Accept Friend
	public Action OnAcceptFriendStartRequest = () => {
		Initialize();
	};
	public Action OnAcceptFriendCheckedStatus = () => {
		Initialize();
	};
	public Action OnAcceptFriendCheckSuccess = () => {
		Initialize();
	};
	public Action OnAcceptFriendJobComplete = () => {
		Initialize();
	};
	public Action OnAcceptFriendCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnAcceptFriendError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnAcceptFriendCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds userid.
	/// </summary>
	private string acceptFriendApiUrl = "friend/approve";

	//Reject Friend
	public Action OnRejectFriendStartRequest = () => {
		Initialize();
	};
	public Action OnRejectFriendCheckedStatus = () => {
		Initialize();
	};
	public Action OnRejectFriendCheckSuccess = () => {
		Initialize();
	};
	public Action OnRejectFriendJobComplete = () => {
		Initialize();
	};
	public Action OnRejectFriendCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRejectFriendError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRejectFriendCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds userid.
	/// </summary>
	private string rejectFriendApiUrl = "friend/reject";

	//Retrieve Personal Rank Page
	public Action OnRetrievePersonalRankPageStartRequest = () => {
		Initialize();
	};
	public Action OnRetrievePersonalRankPageCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrievePersonalRankPageCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrievePersonalRankPageJobComplete = () => {
		Initialize();
	};
	public Action OnRetrievePersonalRankPageCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrievePersonalRankPageError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrievePersonalRankPageCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path that takes length but no page. Successful replies go to ParsePersonalRankData.
	/// </summary>
	private string retrievePersonalRankPageApiUrl = "game/grpchallenge/adjacent?";

	//Retrieve Friend Rank Page
	public Action OnRetrieveFriendRankPageStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveFriendRankPageCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveFriendRankPageCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveFriendRankPageJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveFriendRankPageCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveFriendRankPageError = (string empty, ErrorType error) => {
		Initialize();
	};
	/// <summary>
	/// The friend rank page callbacks have no URL field of their own. RetrieveFriendRankPageRequest
	/// builds its URL from retrieveFriendApiUrl.
	/// </summary>
	public Action OnRetrieveFriendRankPageCompleteRequest = () => {
		Initialize();
	};

	//Retrieve Top Rank Page
	public Action OnRetrieveTopRankPageStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveTopRankPageCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveTopRankPageCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveTopRankPageJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveTopRankPageCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveTopRankPageError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveTopRankPageCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path with page and length. Successful replies go to ParseTopRankData.
	/// </summary>
	private string retrieveTopRankPageApiUrl = "game/grpchallenge/rank?";

	//Register
	public Action OnRegisterUserStartRequest = () => {
		Initialize();
	};
	public Action OnRegisterCheckedStatus = () => {
		Initialize();
	};
	public Action OnRegisterCheckSuccess = () => {
		Initialize();
	};
	public Action OnRegisterJobComplete = () => {
		Initialize();
	};
	public Action OnRegisterCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRegisterError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRegisterCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// POST target whose form adds nickname, mobile, email, birthDate and countryID to the auth
	/// fields.
	/// </summary>
	private string submitRegistationApiUrl = "user/register";

	//Retrieve CountryList
	public Action OnRetrieveCountryListStartRequest = () => {
		Initialize();
	};
	public Action OnRetrieveCountryListCheckedStatus = () => {
		Initialize();
	};
	public Action OnRetrieveCountryListCheckSuccess = () => {
		Initialize();
	};
	public Action OnRetrieveCountryListJobComplete = () => {
		Initialize();
	};
	public Action OnRetrieveCountryListCheckFail = () => {
		Initialize();
	};
	public Action<string, ErrorType> OnRetrieveCountryListError = (string empty, ErrorType error) => {
		Initialize();
	};
	public Action OnRetrieveCountryListCompleteRequest = () => {
		Initialize();
	};
	/// <summary>
	/// GET path with page and length. Successful replies go to ParseCountryData.
	/// </summary>
	private string retrieveCountryDataApiUrl = "misc/country/list?";

	/// <summary>
	/// Holds login data between LoginRequest and ProfileRequest. Login replaces it with the result
	/// of joining it with the login reply; the next successful ProfileRequest joins its own reply,
	/// parses the combined map and then clears it.
	/// </summary>
	private Dictionary<string, object> profileDictionary = new Dictionary<string, object>();
	#endregion Json API

	#region Public Function

	//Constructor
	public PLEngine()
	{

	}

	//Initialize 
	private static void Initialize()
	{

	}

	//Login
	public IEnumerator LoginRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		// The base is chosen first because both the URL built below and the log line after it read
		// braneVioURL.
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// string.Format fills {0} to {5} with escaped values, so an & or = inside a password
		// cannot split the query; for example, a&b is sent as a%26b. The base and path become part
		// of the format string itself, so a brace in an override URL would make string.Format
		// throw.
		string tempURL = string.Format(braneVioURL + loginApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));

		// Logs only the base and the path, so the escaped parameters in the query string do not
		// appear in the log.
		Debug.Log("Login Request : " + braneVioURL + loginApiUrl);

		// StartRequest fires before the WWW is created, so a handler can show progress before any
		// network work begins.
		OnLoginStartRequest();
		WWW www = new WWW(tempURL);
		// Yielding the WWW suspends the coroutine until Unity finishes the transfer. The method is
		// an iterator and does nothing until something drives it, such as StartCoroutine on a
		// MonoBehaviour.
		yield return www;

		// Branch for a finished transfer without error. The body has to be a JSON object
		// containing Status: a body that is not an object makes the cast or the Status lookup
		// throw, which ends the coroutine before CompleteRequest.
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Login JSON: " + www.text);

			// Status is turned into text with ToString and then matched exactly by CheckStatus.
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnLoginCheckedStatus();
			if(statusFlag)
			{
				OnLoginCheckSuccess();
				// The stored profile map is replaced by the result of
				// DataManager.JoinJsonDictionaryData, so this login's reply is held until the next
				// ProfileRequest. A second login before then joins into the map again.
				profileDictionary = DataManager.JoinJsonDictionaryData(profileDictionary, jsonData);
				OnLoginJobComplete();
			}
			else
			{
				OnLoginCheckFail();

				// The error text is the body's Code and ErrorMessage joined by a hyphen; for
				// example, Code 101 with ErrorMessage Invalid gives 101-Invalid. Both keys must be
				// present, or the lookup throws KeyNotFoundException.
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();

				ShowErrorMessage(errorMessage);
				OnLoginError(errorMessage, ErrorType.Json);
			}
		}

		// Tests the opposite error state from the branch above, so at most one of the two blocks
		// runs for a finished request.
		if (www.error != null) 
		{
			// When the server attached an ERROR response header, its value is reported as a Header
			// error in place of the transfer message.
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());

				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnLoginError(errorMessage, ErrorType.Header);
			}

			else 
			{
				Debug.Log("WWW Error!: " + www.error);

				string errorMessage = www.error;
				OnLoginError(errorMessage, ErrorType.Www);
			}
		}

		// Fires after any of the success, JSON failure and transfer failure paths, provided
		// nothing above threw.
		OnLoginCompleteRequest();
	}


	//Logout
	public IEnumerator LogoutRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		// Logout selects its base and builds its query the same way LoginRequest does, only
		// against the logout path.
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + logoutApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Logout Request : " + braneVioURL + logoutApiUrl);

		OnLogoutStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		// The body is parsed only for a finished transfer without error. A failed transfer skips
		// straight to the header check below.
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Logout JSON: " + www.text);

			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnLogoutCheckedStatus();
			if(statusFlag)
			{
				// A successful logout parses nothing and leaves profileDictionary as it is, so
				// login data that no profile request has consumed stays stored.
				OnLogoutCheckSuccess();
				OnLogoutJobComplete();
			}
			else
			{
				OnLogoutCheckFail();

				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();

				ShowErrorMessage(errorMessage);
				OnLogoutError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnLogoutError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);

				string errorMessage = www.error;
				OnLogoutError(errorMessage, ErrorType.Www);
			}
		}

		// Closes the logout sequence after success, a JSON failure or a transfer failure.
		OnLogoutCompleteRequest();
	}


	//Button Request
	public IEnumerator ButtonAvailabilityRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		// Same GET pattern as LoginRequest; only the path and the success handling differ.
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + buttonAvailabilityApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Button Availability Request : " + braneVioURL + buttonAvailabilityApiUrl);
		
		OnButtonAvailabilityStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Button Availability JSON: " + www.text);

			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnButtonAvailabilityCheckedStatus();
			if(statusFlag)
			{
				OnButtonAvailabilityCheckSuccess();
				// The whole reply dictionary, not a sub-key, goes to the parser between
				// CheckSuccess and JobComplete, so JobComplete handlers run after parsing.
				DataManager.ParseButtonAvailabilityData(jsonData);
				OnButtonAvailabilityJobComplete();
			}
			else
			{
				OnButtonAvailabilityCheckFail();

				// MiniJSON gives integer values as long, so a numeric Code such as 101 still
				// prints as 101 through ToString.
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();

				ShowErrorMessage(errorMessage);
				OnButtonAvailabilityError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			// The ERROR header takes precedence over the plain transfer error text, the same order
			// every request method here uses.
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnButtonAvailabilityError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);

				string errorMessage = www.error;
				OnButtonAvailabilityError(errorMessage, ErrorType.Www);
			}
		}

		OnButtonAvailabilityCompleteRequest();
	}


	/// <summary>
	/// Fetches the stock count with the six standard query parameters. A successful reply goes to
	/// DataManager.ParseStockData together with the raw _isMember string.
	/// </summary>
	public IEnumerator RetrieveStockCountRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + retrieveStockCountApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Stock Count Request : " + braneVioURL + retrieveStockCountApiUrl);

		OnRetrieveStockCountStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;
		
		// This method checks only Status. Whether the rest of a Success reply holds the expected
		// fields is up to ParseStockData.
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Stock Count JSON: " + www.text);

			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveStockCountCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveStockCountCheckSuccess();
				// _isMember reaches the parser as the caller's text, for example true or False,
				// not as a bool.
				DataManager.ParseStockData(jsonData, _isMember);
				OnRetrieveStockCountJobComplete();
			}
			else
			{
				OnRetrieveStockCountCheckFail();

				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();

				ShowErrorMessage(errorMessage);
				OnRetrieveStockCountError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveStockCountError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);

				string errorMessage = www.error;
				OnRetrieveStockCountError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveStockCountCompleteRequest();
	}


	/// <summary>
	/// Fetches the profile and, on success, parses it together with whatever LoginRequest stored in
	/// profileDictionary. Running it after a successful login on the same instance is what brings
	/// the two replies together.
	/// </summary>
	public IEnumerator ProfileRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + profileApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));

		Debug.Log("Profile Request URL : " + braneVioURL + profileApiUrl);

		OnProfileStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Profile JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			// CheckedStatus fires before the join, so handlers attached to it cannot yet see any
			// profile changes.
			OnProfileCheckedStatus();
			if(statusFlag)
			{
				OnProfileCheckSuccess();
				// Joins the stored login data with this reply before parsing. If no login has
				// succeeded since the last profile parse, the stored map is empty at this point,
				// because that parse cleared it.
				profileDictionary = DataManager.JoinJsonDictionaryData(profileDictionary, jsonData);
				DataManager.ParsePlayerProfileData(profileDictionary, _isMember);
				// Clearing after the parse means each login's data feeds one profile parse; a
				// later ProfileRequest with no new login starts from an empty map.
				profileDictionary.Clear();
				OnProfileJobComplete();
			}
			else
			{
				OnProfileCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnProfileError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnProfileError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnProfileError(errorMessage, ErrorType.Www);
			}
		}

		OnProfileCompleteRequest();
	}


	/// <summary>
	/// Downloads an arbitrary URL with no base selection, query parameters or JSON parsing, then
	/// hands the finished WWW and the caller's index to _onLoaded. The index lets one callback tell
	/// several downloads apart.
	/// </summary>
	public IEnumerator RetrievePictureRequest(string _url, int index, Action<WWW, int> _onLoaded)
	{
		OnProfilePictureStartRequest();
		// _url is used as given: it is not escaped and not prefixed with braneVioURL.
		WWW www = new WWW(_url);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Debug.Log("Profile Picture Request URL : " + _url + " " + _onLoaded);

			OnProfilePictureSuccessfullyRequest();
			// _onLoaded runs between SuccessfullyRequest and JobComplete. A null callback throws
			// here, and the coroutine ends before JobComplete and CompleteRequest.
			_onLoaded(www, index);
			OnProfilePictureJobComplete();
		}

		// There is no JSON error path here, so failures are reported only as Header or Www errors.
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnProfilePictureError(errorMessage, ErrorType.Header);
			}
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnProfilePictureError(errorMessage, ErrorType.Www);
			}
		}

		OnProfilePictureCompleteRequest();
	}


	/// <summary>
	/// GET that adds an escaped game value as the seventh query parameter. Successful replies are
	/// parsed as GameType.Practice.
	/// </summary>
	public IEnumerator RetrievePracticeDetailsRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _game)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholders {0} to {6} follow the argument order, with game last, after world.
		string tempURL = string.Format(braneVioURL + retrievePracticeDetailsApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&game={6}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_game));
		
		Debug.Log("Retrieve Practice Details URL : " + braneVioURL + retrievePracticeDetailsApiUrl);

		OnRetrievePracticeDetailsStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Practice Details JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrievePracticeDetailsCheckedStatus();
			if(statusFlag)
			{
				OnRetrievePracticeDetailsCheckSuccess();
				// The Practice tag tells ParseGameData which kind of game payload this is; quick
				// match, group challenge and tournament requests pass their own tags.
				DataManager.ParseGameData(jsonData, GameType.Practice);
				OnRetrievePracticeDetailsJobComplete();
			}
			else
			{
				OnRetrievePracticeDetailsCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrievePracticeDetailsError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrievePracticeDetailsError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrievePracticeDetailsError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrievePracticeDetailsCompleteRequest();
	}


	/// <summary>
	/// POST request: the credentials travel in a WWWForm body from GetAuthForm rather than in the
	/// query string, and the success branch parses nothing.
	/// </summary>
	public IEnumerator PlayPracticeGameRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// No query string is built here, so the URL logged below is the full request URL.
		string tempURL = braneVioURL + playPracticeApiUrl;
		
		Debug.Log("Practice Game Request URL : " + tempURL);

		OnPlayPracticeGameStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		
		// Passing a form to the WWW constructor makes Unity send a POST rather than a GET.
		WWW www = new WWW(tempURL, form);
		yield return www;

		// The reply to this POST is read like the GET replies, as a JSON object with Status, Code
		// and ErrorMessage.
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Practice Game JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnPlayPracticeGameCheckedStatus();
			if(statusFlag)
			{
				OnPlayPracticeGameCheckSuccess();
				OnPlayPracticeGameJobComplete();
			}
			else
			{
				OnPlayPracticeGameCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnPlayPracticeGameError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnPlayPracticeGameError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnPlayPracticeGameError(errorMessage, ErrorType.Www);
			}
		}

		OnPlayPracticeGameCompleteRequest();
	}


	/// <summary>
	/// POSTs the auth form plus totaltime, with _totalTime sent exactly as the caller's string.
	/// </summary>
	public IEnumerator SubmitPlayPracticeTimeRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _totalTime)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + submitPlayPracticeTimeApiUrl;
		
		Debug.Log("Submit Play Practice Time Request URL : " + tempURL);

		OnSubmitPlayPracticeTimeStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// Extra fields are added after GetAuthForm returns, so the six auth fields come first in
		// the body.
		form.AddField("totaltime", _totalTime);
		
		WWW www = new WWW(tempURL, form);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Submit Play Practice Time JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnSubmitPlayPracticeTimeCheckedStatus();
			if(statusFlag)
			{
				OnSubmitPlayPracticeTimeCheckSuccess();
				OnSubmitPlayPracticeTimeJobComplete();
			}
			else
			{
				OnSubmitPlayPracticeTimeCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSubmitPlayPracticeTimeError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSubmitPlayPracticeTimeError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSubmitPlayPracticeTimeError(errorMessage, ErrorType.Www);
			}
		}

		OnSubmitPlayPracticeTimeCompleteRequest();
	}


	/// <summary>
	/// GET with the six standard parameters. Successful replies are parsed as GameType.QuickMatch.
	/// </summary>
	public IEnumerator RetrieveQuickMatchDetailsRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + retrieveQuickMatchDetailsApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Quick Match Details URL : " + braneVioURL + retrieveQuickMatchDetailsApiUrl);

		OnRetrieveQuickMatchDetailsStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Quick Match Details JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveQuickMatchDetailsCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveQuickMatchDetailsCheckSuccess();
				// The same QuickMatch tag is used by SearchQuickMatchRequest, so both replies go
				// through one parse path.
				DataManager.ParseGameData(jsonData, GameType.QuickMatch);
				OnRetrieveQuickMatchDetailsJobComplete();
			}
			else
			{
				OnRetrieveQuickMatchDetailsCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveQuickMatchDetailsError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveQuickMatchDetailsError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveQuickMatchDetailsError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveQuickMatchDetailsCompleteRequest();
	}


	/// <summary>
	/// POSTs the auth form plus game. On success it fires callbacks without parsing.
	/// </summary>
	public IEnumerator PlayQuickMatchGameRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _game)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + playQuickMatchApiUrl;
		
		Debug.Log("Play Quick Match Game Request URL : " + tempURL);

		OnPlayQuickMatchGameStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// game is sent as a form field here, whereas RetrievePracticeDetailsRequest sends its game
		// value in the query string.
		form.AddField("game", _game);
		
		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Play Quick Match Game JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnPlayQuickMatchGameCheckedStatus();
			if(statusFlag)
			{
				// The success callback field for this request is named
				// OnPlayQuickMatchGameheckSuccess, and handlers must be attached to that exact
				// name to run here.
				OnPlayQuickMatchGameheckSuccess();
				OnPlayQuickMatchGameJobComplete();
			}
			else
			{
				OnPlayQuickMatchGameCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnPlayQuickMatchGameError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnPlayQuickMatchGameError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnPlayQuickMatchGameError(errorMessage, ErrorType.Www);
			}
		}
		
		OnPlayQuickMatchGameCompleteRequest();
	}


	/// <summary>
	/// POSTs the auth form plus gem, and parses the reply as quick-match game data.
	/// </summary>
	public IEnumerator SearchQuickMatchRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _gemAmount)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + searchQuickMatchApiUrl;
		
		Debug.Log("Search Quick Match Request URL : " + tempURL);

		OnSearchQuickMatchStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// _gemAmount is sent under the key gem exactly as the caller's string.
		form.AddField("gem", _gemAmount);

		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Search Quick Match JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			// The checked-status field invoked here is OnSearchQuickMatchStartCheckedStatus, not a
			// name built like the other blocks' names.
			OnSearchQuickMatchStartCheckedStatus();
			if(statusFlag)
			{
				OnSearchQuickMatchCheckSuccess();
				DataManager.ParseGameData(jsonData, GameType.QuickMatch);
				OnSearchQuickMatchJobComplete();
			}
			else
			{
				OnSearchQuickMatchCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSearchQuickMatchError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSearchQuickMatchError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSearchQuickMatchError(errorMessage, ErrorType.Www);
			}
		}

		OnSearchQuickMatchCompleteRequest();
	}


	/// <summary>
	/// POSTs game and score on top of the auth form. The success branch parses nothing.
	/// </summary>
	public IEnumerator SubmitQuickMatchScoreRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _game, string _score)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + submitQuickMatchScoreApiUrl;
		
		Debug.Log("Submit Quick Match Score Request URL : " + tempURL);

		OnSubmitQuickMatchScoreStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// game is added before score. Both keys follow the six auth fields in the body.
		form.AddField("game", _game);
		form.AddField("score", _score);

		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Submit Quick Match Score JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnSubmitQuickMatchScoreCheckedStatus();
			if(statusFlag)
			{
				OnSubmitQuickMatchScoreCheckSuccess();
				OnSubmitQuickMatchScoreJobComplete();
			}
			else
			{
				OnSubmitQuickMatchScoreCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSubmitQuickMatchScoreError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSubmitQuickMatchScoreError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSubmitQuickMatchScoreError(errorMessage, ErrorType.Www);
			}
		}

		OnSubmitQuickMatchScoreCompleteRequest();
	}


	/// <summary>
	/// GET with page and length. A successful reply is first logged key by key, then parsed as
	/// GameType.GroupChallenge, and then the resulting group challenge list is logged.
	/// </summary>
	public IEnumerator RetrieveGroupChallengeListRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholder order here is username, password, page, length, version, platform, isMember,
		// world, matching the argument list that follows rather than the method's parameter order.
		string tempURL = string.Format(braneVioURL + retrieveGroupChallengeListApiUrl + "username={0}&password={1}&page={2}&length={3}&version={4}&platform={5}&isMember={6}&world={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_page), WWW.EscapeURL(_length), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Group Challenge List Request URL : " + braneVioURL + retrieveGroupChallengeListApiUrl);
		
		OnRetrieveGroupChallengeListStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Group Challenge List JSON: " + www.text);

			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveGroupChallengeListCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveGroupChallengeListCheckSuccess();

				// PrintDict logs each top-level key and value before parsing. Nested lists and
				// maps print only their type name, because they are joined into the text with
				// ToString.
				PrintDict(jsonData);

				DataManager.ParseGameData(jsonData, GameType.GroupChallenge);
				OnRetrieveGroupChallengeListJobComplete();

				// These logs read GameData.Instance.GroupChallengeData after JobComplete has
				// returned, so they show the list as left by the parse and by any JobComplete
				// handler.
				for(int i = 0; i < GameData.Instance.GroupChallengeData.Count;i++)
				{
					Debug.Log("Name: " + GameData.Instance.GroupChallengeData[i].Name);

					// Each entry's OpponentDataList is walked in order. An entry with an empty
					// list logs only its own name.
					for(int j = 0; j < GameData.Instance.GroupChallengeData[i].OpponentDataList.Count; j++ )
					{
						Debug.Log("Friend Name: " + GameData.Instance.GroupChallengeData[i].OpponentDataList[j].Name);
					}
				}
			}
			else
			{
				OnRetrieveGroupChallengeListCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveGroupChallengeListError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveGroupChallengeListError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveGroupChallengeListError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveGroupChallengeListCompleteRequest();
	}


	/// <summary>
	/// POSTs the auth form plus game. On success it fires callbacks without parsing.
	/// </summary>
	public IEnumerator PlayGroupChallengeGameRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _game)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + playGroupChallengeApiUrl;
		
		Debug.Log("Play Group Challenge Game Request URL : " + tempURL);

		OnPlayGroupChallengeGameStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// The game id is the only field added on top of the auth form.
		form.AddField("game", _game);
		
		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Play Group Challenge Game JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnPlayGroupChallengeGameCheckedStatus();
			if(statusFlag)
			{
				OnPlayGroupChallengeGameCheckSuccess();
				OnPlayGroupChallengeGameJobComplete();
			}
			else
			{
				OnPlayGroupChallengeGameCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnPlayGroupChallengeGameError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnPlayGroupChallengeGameError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnPlayGroupChallengeGameError(errorMessage, ErrorType.Www);
			}
		}

		OnPlayGroupChallengeGameCompleteRequest();
	}


	/// <summary>
	/// POSTs game and score with the auth form. On success it fires callbacks without parsing.
	/// </summary>
	public IEnumerator SubmitGroupChallengeScoreRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _game, string _score)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + submitGroupChallengeScoreApiUrl;
		
		Debug.Log("Submit Group Challenge Score Request URL : " + tempURL);

		OnSubmitGroupChallengeScoreStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);

		// game and score are added in that order, after the auth fields.
		form.AddField("game", _game);
		form.AddField("score", _score);

		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Submit Group Challenge Score JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnSubmitGroupChallengeScoreCheckedStatus();
			if(statusFlag)
			{
				OnSubmitGroupChallengeScoreCheckSuccess();
				OnSubmitGroupChallengeScoreJobComplete();
			}
			else
			{
				OnSubmitGroupChallengeScoreCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSubmitGroupChallengeScoreError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSubmitGroupChallengeScoreError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSubmitGroupChallengeScoreError(errorMessage, ErrorType.Www);
			}
		}

		OnSubmitGroupChallengeScoreCompleteRequest();
	}


	/// <summary>
	/// GET with page as the third query parameter. Successful replies are parsed as
	/// GameType.Tournament.
	/// </summary>
	public IEnumerator RetrieveTournamentStatusRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholders run username, password, page, then the four client fields, matching the
		// argument order that follows.
		string tempURL = string.Format(braneVioURL + retrieveTournamentStatusApiUrl + "username={0}&password={1}&page={2}&version={3}&platform={4}&isMember={5}&world={6}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_page), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Tournament Status Request URL : " + braneVioURL + retrieveTournamentStatusApiUrl);
		
		OnRetrieveTournamentStatusStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Tournament Status JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveTournamentStatusCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveTournamentStatusCheckSuccess();
				// The Tournament tag routes this reply to the tournament branch of ParseGameData.
				DataManager.ParseGameData(jsonData, GameType.Tournament);
				OnRetrieveTournamentStatusJobComplete();
			}
			else
			{
				OnRetrieveTournamentStatusCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveTournamentStatusError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveTournamentStatusError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveTournamentStatusError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveTournamentStatusCompleteRequest();
	}


	/// <summary>
	/// POSTs only the auth form. Unlike the group challenge play request, it adds no game field.
	/// </summary>
	public IEnumerator PlayTournamentGameRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + playTournamentApiUrl;
		
		Debug.Log("Play Group Challenge Game Request URL : " + tempURL);

		OnPlayTournamentGameStartRequest();

		// The form holds just the six auth fields.
		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		
		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Play Tournament Game JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnPlayTournamentGameCheckedStatus();
			if(statusFlag)
			{
				OnPlayTournamentGameCheckSuccess();
				OnPlayTournamentGameJobComplete();
			}
			else
			{
				OnPlayTournamentGameCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnPlayTournamentGameError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnPlayTournamentGameError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnPlayTournamentGameError(errorMessage, ErrorType.Www);
			}
		}

		OnPlayTournamentGameCompleteRequest();
	}


	/// <summary>
	/// POSTs a score with no game id.
	/// </summary>
	public IEnumerator SubmitTournamentScoreRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _score)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + submitTournamentScoreApiUrl;
		
		Debug.Log("Submit Tournament Score Request URL : " + tempURL);

		OnSubmitTournamentScoreStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// score is the only field added on top of the auth form.
		form.AddField("score", _score);

		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Submit Tournament Score JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnSubmitTournamentScoreCheckedStatus();
			if(statusFlag)
			{
				OnSubmitTournamentScoreCheckSuccess();
				OnSubmitTournamentScoreJobComplete();
			}
			else
			{
				OnSubmitTournamentScoreCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSubmitTournamentScoreError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSubmitTournamentScoreError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSubmitTournamentScoreError(errorMessage, ErrorType.Www);
			}
		}

		OnSubmitTournamentScoreCompleteRequest();
	}


	/// <summary>
	/// GET that adds lang, taken from _language, as the last query parameter, and passes successful
	/// replies to ParseNewsData.
	/// </summary>
	public IEnumerator RetrieveNewsRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _language)
	{		
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Seven placeholders, {0} to {6}, follow the argument order, with the escaped language
		// filling lang.
		string tempURL = string.Format(braneVioURL + retrieveNewsApiUrl + "username={0}&password={1}&&version={2}&platform={3}&isMember={4}&world={5}&lang={6}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_language));
		
		Debug.Log("Retrieve News Status Request URL : " + braneVioURL + retrieveNewsApiUrl);

		OnRetrieveNewsStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve News Status JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveNewsCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveNewsCheckSuccess();
				DataManager.ParseNewsData(jsonData);
				OnRetrieveNewsJobComplete();
			}
			else
			{
				OnRetrieveNewsCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveNewsError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveNewsError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveNewsError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveNewsCompleteRequest();
	}


	/// <summary>
	/// Same query layout as RetrieveNewsRequest, against the notification list path. Successful
	/// replies go to ParseNotificationListData.
	/// </summary>
	public IEnumerator RetrieveNotificationRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _language)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = string.Format(braneVioURL + retrieveNotificationApiUrl + "username={0}&password={1}&&version={2}&platform={3}&isMember={4}&world={5}&lang={6}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_language));
		
		Debug.Log("Retrieve Notification Status Request URL : " + braneVioURL + retrieveNotificationApiUrl);

		OnRetrieveNotificationStartRequest();

		WWW www = new WWW(tempURL);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Notification Status JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveNotificationCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveNotificationCheckSuccess();
				// The list parser receives the full reply. Reading a single notification is done
				// separately by RetrieveNotificationDataRequest.
				DataManager.ParseNotificationListData(jsonData);
				OnRetrieveNotificationJobComplete();
			}
			else
			{
				OnRetrieveNotificationCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveNotificationError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveNotificationError(errorMessage, ErrorType.Header);
			}
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveNotificationError(errorMessage, ErrorType.Www);
			}
		}
		OnRetrieveNotificationCompleteRequest();
	}


	/// <summary>
	/// POSTs notificationid with the auth form and passes a successful reply to
	/// ParseNotificationData.
	/// </summary>
	public IEnumerator RetrieveNotificationDataRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _notificationID)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + retrieveNotificationDataApiUrl;
		
		Debug.Log("Retrieve Notification Data Request URL : " + tempURL);

		OnRetrieveNotificationDataStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// _notificationID is sent under the lower-case key notificationid.
		form.AddField("notificationid", _notificationID);

		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Notification Data JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveNotificationDataCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveNotificationDataCheckSuccess();
				// JobComplete fires only after ParseNotificationData returns, so its handlers run
				// after the parse.
				DataManager.ParseNotificationData(jsonData);
				OnRetrieveNotificationDataJobComplete();
			}
			else
			{
				OnRetrieveNotificationDataCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveNotificationDataError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveNotificationDataError(errorMessage, ErrorType.Header);
			}
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveNotificationDataError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveNotificationDataCompleteRequest();
	}


	/// <summary>
	/// GET with page and length after world. ParseHistoryData receives the full reply.
	/// </summary>
	public IEnumerator RetrieveHistoryRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholders {6} and {7} carry page and length, after the six standard fields.
		string tempURL = string.Format(braneVioURL + retrieveHistoryApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&page={6}&length={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_page), WWW.EscapeURL(_length));
		
		Debug.Log("Retrieve History Request URL : " + braneVioURL + retrieveHistoryApiUrl);
		
		OnRetrieveHistoryStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{		
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve History JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveHistoryCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveHistoryCheckSuccess();
				DataManager.ParseHistoryData(jsonData);
				OnRetrieveHistoryJobComplete();
			}
			else
			{
				OnRetrieveHistoryCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveHistoryError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveHistoryError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveHistoryError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveHistoryCompleteRequest();
	}


	/// <summary>
	/// GET with page and length placed right after password. ParseFriendData receives the full
	/// reply.
	/// </summary>
	public IEnumerator RetrieveFriendListRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Same query layout as RetrieveGroupChallengeListRequest: page and length follow password,
		// then the four client fields.
		string tempURL = string.Format(braneVioURL + retrieveFriendApiUrl + "username={0}&password={1}&page={2}&length={3}&version={4}&platform={5}&isMember={6}&world={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_page), WWW.EscapeURL(_length), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Friend List Request : " + braneVioURL + retrieveFriendApiUrl);
		
		OnRetrieveFriendListStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("RetrieveFriendList JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveFriendListCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveFriendListCheckSuccess();
				DataManager.ParseFriendData(jsonData);
				OnRetrieveFriendListJobComplete();
			}
			else
			{
				OnRetrieveFriendListCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveFriendListError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveFriendListError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveFriendListError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveFriendListCompleteRequest();
	}


	/// <summary>
	/// POSTs userid with the auth form. On success it fires callbacks without parsing.
	/// </summary>
	public IEnumerator AddFriendRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _userid)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + addFriendApiUrl;
		
		Debug.Log("Add Friend Request URL : " + tempURL);

		OnAddFriendStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// _userid is the target account, sent under the key userid.
		form.AddField("userid", _userid);
		
		WWW www = new WWW(tempURL, form);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Add Friend JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnAddFriendCheckedStatus();
			if(statusFlag)
			{
				OnAddFriendCheckSuccess();
				OnAddFriendJobComplete();
			}
			else
			{
				OnAddFriendCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnAddFriendError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnAddFriendError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnAddFriendError(errorMessage, ErrorType.Www);
			}
		}

		OnAddFriendCompleteRequest();
	}


	/// <summary>
	/// POSTs userid with the auth form against the delete path. On success it fires callbacks
	/// without parsing.
	/// </summary>
	public IEnumerator DeleteFriendRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _userid)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + deleteFriendApiUrl;
		
		Debug.Log("Delete Friend Request URL : " + tempURL);

		OnDeleteFriendStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// Same userid field as AddFriendRequest; only the path differs.
		form.AddField("userid", _userid);
		
		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Delete Friend JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnDeleteFriendCheckedStatus();
			if(statusFlag)
			{
				OnDeleteFriendCheckSuccess();
				OnDeleteFriendJobComplete();
			}
			else
			{
				OnDeleteFriendCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnDeleteFriendError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnDeleteFriendError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnDeleteFriendError(errorMessage, ErrorType.Www);
			}
		}
		OnDeleteFriendCompleteRequest();
		
	}


	/// <summary>
	/// GET with page, length and an escaped keyword. Only the reply's UserList array reaches the
	/// parser.
	/// </summary>
	public IEnumerator SearchUserRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length, string _keyword)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// The keyword is escaped like every other value, so spaces or an & in a search term stay
		// inside the keyword parameter.
		string tempURL = string.Format(braneVioURL + searchUserApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&page={6}&length={7}&keyword={8}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_page), WWW.EscapeURL(_length),WWW.EscapeURL(_keyword));
		
		Debug.Log("Search User Request : " + braneVioURL + searchUserApiUrl);
		
		OnSearchUserStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Search User JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnSearchUserCheckedStatus();
			if(statusFlag)
			{
				OnSearchUserCheckSuccess();
				// MiniJSON gives JSON arrays as List<object>, so UserList must be an array. A
				// missing key or a non-array value throws here, after CheckSuccess has already
				// fired.
				List<object> searchedUsersList = (List<object>) jsonData["UserList"];
				DataManager.ParseSearchedUserData(searchedUsersList);
				OnSearchUserJobComplete();
			}
			else
			{
				OnSearchUserCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnSearchUserError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnSearchUserError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnSearchUserError(errorMessage, ErrorType.Www);
			}
		}

		OnSearchUserCompleteRequest();
	}


	/// <summary>
	/// POSTs userid with the auth form against the approve path. On success it fires callbacks
	/// without parsing.
	/// </summary>
	public IEnumerator AcceptFriendRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _userid)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + acceptFriendApiUrl;
		
		Debug.Log("Accept Friend Request URL : " + tempURL);

		OnAcceptFriendStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// userid names the account whose request is being accepted.
		form.AddField("userid", _userid);
		
		WWW www = new WWW(tempURL, form);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Accept Friend JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnAcceptFriendCheckedStatus();
			if(statusFlag)
			{
				OnAcceptFriendCheckSuccess();
				OnAcceptFriendJobComplete();
			}
			else
			{
				OnAcceptFriendCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnAcceptFriendError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnAcceptFriendError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnAcceptFriendError(errorMessage, ErrorType.Www);
			}
		}

		OnAcceptFriendCompleteRequest();
	}


	/// <summary>
	/// POSTs userid with the auth form against the reject path. On success it fires callbacks
	/// without parsing.
	/// </summary>
	public IEnumerator RejectFriendRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _userid)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		string tempURL = braneVioURL + rejectFriendApiUrl;
		
		Debug.Log("Reject Friend Request URL : " + tempURL);

		OnRejectFriendStartRequest();

		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		// Same userid field as AcceptFriendRequest; only the path differs.
		form.AddField("userid", _userid);
		
		WWW www = new WWW(tempURL, form);
		yield return www;

		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>) Json.Deserialize(www.text);
			Debug.Log("Reject Friend JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRejectFriendCheckedStatus();
			if(statusFlag)
			{
				OnRejectFriendCheckSuccess();
				OnRejectFriendJobComplete();
			}
			else
			{
				OnRejectFriendCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRejectFriendError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRejectFriendError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRejectFriendError(errorMessage, ErrorType.Www);
			}
		}

		OnRejectFriendCompleteRequest();
	}


	/// <summary>
	/// GET that takes length but no page. ParsePersonalRankData receives the full reply.
	/// </summary>
	public IEnumerator RetrievePersonalRankPageRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholder {6} is length, the only value added to the six standard fields.
		string tempURL = string.Format(braneVioURL + retrievePersonalRankPageApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&length={6}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_length));
		
		Debug.Log("Retrieve Personal Rank Page URL : " + braneVioURL + retrievePersonalRankPageApiUrl);
		
		OnRetrievePersonalRankPageStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Personal Rank Page JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrievePersonalRankPageCheckedStatus();
			if(statusFlag)
			{
				OnRetrievePersonalRankPageCheckSuccess();
				DataManager.ParsePersonalRankData(jsonData);
				OnRetrievePersonalRankPageJobComplete();
			}
			else
			{
				OnRetrievePersonalRankPageCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrievePersonalRankPageError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrievePersonalRankPageError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrievePersonalRankPageError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrievePersonalRankPageCompleteRequest();
	}


	/// <summary>
	/// Builds the same URL as RetrieveFriendListRequest from retrieveFriendApiUrl and passes the
	/// reply to ParseFriendData, but reports through the FriendRankPage callbacks.
	/// </summary>
	public IEnumerator RetrieveFriendRankPageRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Query layout matches RetrieveFriendListRequest, with page and length after password.
		string tempURL = string.Format(braneVioURL + retrieveFriendApiUrl + "username={0}&password={1}&page={2}&length={3}&version={4}&platform={5}&isMember={6}&world={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_page), WWW.EscapeURL(_length), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world));
		
		Debug.Log("Retrieve Friend Rank Page Request : " + braneVioURL + retrieveFriendApiUrl);
		
		OnRetrieveFriendRankPageStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("RetrieveFriendRankPage JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveFriendRankPageCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveFriendRankPageCheckSuccess();
				DataManager.ParseFriendData(jsonData);
				OnRetrieveFriendRankPageJobComplete();
			}
			else
			{
				OnRetrieveFriendRankPageCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveFriendRankPageError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveFriendRankPageError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveFriendRankPageError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveFriendRankPageCompleteRequest();
	}


	/// <summary>
	/// GET with page and length after world. ParseTopRankData receives the full reply.
	/// </summary>
	public IEnumerator RetrieveTopRankPageRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{		
		braneVioURL = GetBraneVioURL(_isMember, isStaging);

		// Placeholders {6} and {7} carry page and length.
		string tempURL = string.Format(braneVioURL + retrieveTopRankPageApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&page={6}&length={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_page), WWW.EscapeURL(_length));
		
		Debug.Log("Retrieve Top Rank Page URL : " + braneVioURL + retrieveTopRankPageApiUrl);

		OnRetrieveTopRankPageStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;

		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Retrieve Top Rank Page JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);

			OnRetrieveTopRankPageCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveTopRankPageCheckSuccess();
				DataManager.ParseTopRankData(jsonData);
				OnRetrieveTopRankPageJobComplete();
			}
			else
			{
				OnRetrieveTopRankPageCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveTopRankPageError(errorMessage, ErrorType.Json);
			}
		}

		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveTopRankPageError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveTopRankPageError(errorMessage, ErrorType.Www);
			}
		}

		OnRetrieveTopRankPageCompleteRequest();
	}
	#endregion Public Function

	#region Private Function
	/// <summary>
	/// Maps the body's Status text to a bool. Success gives true; Fail and any other value, such as
	/// success in lower case, give false. Any status other than Success therefore takes the failure
	/// branch and its Code and ErrorMessage lookups.
	/// </summary>
	private bool CheckStatus(string _successFlag)
	{
		// CompareTo returns 0 only for a string equal under the current culture's case-sensitive
		// comparison.
		if(_successFlag.CompareTo("Success") == 0)
		{
			return true;
		}
		else if(_successFlag.CompareTo("Fail") == 0)
		{
			return false;
		}
		// Reached for any value other than Success and Fail.
		return false;
	}
	
	/// <summary>
	/// Logs the combined Code-ErrorMessage text with an [ERROR] prefix. Only the JSON failure
	/// branches call it; transfer errors go to Debug.Log directly.
	/// </summary>
	private void ShowErrorMessage(string _errorMessage)
	{
		Debug.Log("[ERROR] - " + _errorMessage);
	}
	
	/// <summary>
	/// Builds the POST body shared by every form-based request here: username, password, version,
	/// platform, isMember and world, in that order. Each call makes a new form, so fields a caller
	/// adds for one request do not carry over to another.
	/// </summary>
	public WWWForm GetAuthForm(string _username, string _password, string _version, string _platform, string _isMember, string _world)
	{
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("username", _username);
		loginForm.AddField("password", _password);
		loginForm.AddField("version", _version);
		loginForm.AddField("platform", _platform);
		loginForm.AddField("isMember", _isMember);
		loginForm.AddField("world", _world);
		return loginForm;
	}
	
	/// <summary>
	/// Returns the base URL for a request. A non-empty PL_SERVER_URL overrides everything else;
	/// otherwise _isStaging picks the staging or production pair and _isMember picks the member or
	/// user base. For example, isStaging false with _isMember true returns braneVioVipURL.
	/// </summary>
	private string GetBraneVioURL(string _isMember, bool _isStaging)
	{		
		// PL_SERVER_URL, when set, points every request at that server (e.g. the stand-in on this machine).
		string serverURL = System.Environment.GetEnvironmentVariable("PL_SERVER_URL");
		// The variable's value is returned as is, so it needs a trailing slash for the endpoint
		// paths to join correctly.
		if(!string.IsNullOrEmpty(serverURL)) return serverURL;
		// Reached only when the override is unset or empty. The log lines below record which
		// environment was chosen on each call.
		if(_isStaging)
		{
			Debug.Log("Is Staging");
			// Only True or true select the member base. A null _isMember throws here, because
			// CompareTo is called on it.
			if(_isMember.CompareTo("True") == 0 || _isMember.CompareTo("true") == 0)
			{
				return braneVioStagingVipURL;
			}
			else if(_isMember.CompareTo("False") == 0 || _isMember.CompareTo("false") == 0)
			{
				return braneVioStagingUserURL;
			}
			else{
				// Any spelling other than the four accepted, such as TRUE or 1, returns
				// string.Empty, which leaves the request URL as only the relative endpoint path
				// and query.
				return string.Empty;
			}
		}
		else
		{
			Debug.Log("Is Production");
			if(_isMember.CompareTo("True") == 0 || _isMember.CompareTo("true") == 0)
			{
				return braneVioVipURL;
			}
			else if(_isMember.CompareTo("False") == 0 || _isMember.CompareTo("false") == 0)
			{
				return braneVioUserURL;
			}
			else{
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// GET with page and length after world. ParseCountryData receives the full reply, and progress
	/// is reported through the CountryList callbacks.
	/// </summary>
	public IEnumerator RetrieveCountryRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world, string _page, string _length)
	{
		braneVioURL = GetBraneVioURL(_isMember, isStaging);
		
		string tempURL = string.Format(braneVioURL + retrieveCountryDataApiUrl + "username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&page={6}&length={7}",
		                               WWW.EscapeURL(_username), WWW.EscapeURL(_password), WWW.EscapeURL(_version), WWW.EscapeURL(_platform), WWW.EscapeURL(_isMember), WWW.EscapeURL(_world), WWW.EscapeURL(_page), WWW.EscapeURL(_length));
		
		Debug.Log("Retrieve Country Request URL : " + braneVioURL + retrieveCountryDataApiUrl);
		
		OnRetrieveCountryListStartRequest();
		WWW www = new WWW(tempURL);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{	
			
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("RetrieveCountryList JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);
			
			OnRetrieveCountryListCheckedStatus();
			if(statusFlag)
			{
				OnRetrieveCountryListCheckSuccess();
				DataManager.ParseCountryData(jsonData);
				OnRetrieveCountryListJobComplete();
			}
			else
			{
				OnRetrieveCountryListCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRetrieveCountryListError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRetrieveCountryListError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRetrieveCountryListError(errorMessage, ErrorType.Www);
			}
		}
		
		OnRetrieveCountryListCompleteRequest();
	}
	#endregion Private Function


	//Register
	public IEnumerator RegisterUserRequest(string _username, string _password, string _version, string _platform, string _isMember, string _world,
	                                       string _nickname, string _mobile, string _email, string _birthDate, string _country)
	{
		
		// Registration POSTs the auth form plus profile fields. A successful reply fires callbacks
		// but is not parsed.
		braneVioURL = GetBraneVioURL(_isMember, isStaging);
		
		string tempURL = braneVioURL + submitRegistationApiUrl;
		
		Debug.Log("Login Request : " + tempURL);
		
		OnRegisterUserStartRequest();
		
		// GetAuthForm supplies the credentials and client fields. The registration details follow
		// as nickname, mobile, email, birthDate and countryID, with _country sent under the
		// countryID key.
		WWWForm form = GetAuthForm(_username, _password, _version, _platform, _isMember, _world);
		form.AddField("nickname", _nickname);
		form.AddField("mobile", _mobile);
		form.AddField("email", _email);
		form.AddField("birthDate", _birthDate);
		form.AddField("countryID", _country);
		
		WWW www = new WWW(tempURL, form);
		yield return www;
		
		if (www.isDone && www.error == null) 
		{
			Dictionary<string, object> jsonData = (Dictionary<string, object>)Json.Deserialize(www.text);
			Debug.Log("Login JSON: " + www.text);
			
			string successFlag = jsonData["Status"].ToString();
			bool statusFlag = CheckStatus(successFlag);
			
			OnRegisterCheckedStatus();
			if(statusFlag)
			{
				OnRegisterCheckSuccess();
				OnRegisterJobComplete();
			}
			else
			{
				OnRegisterCheckFail();
				
				string errorMessage = jsonData["Code"].ToString()  + "-" + jsonData["ErrorMessage"].ToString();
				
				ShowErrorMessage(errorMessage);
				OnRegisterError(errorMessage, ErrorType.Json);
			}
		}
		
		if (www.error != null) 
		{
			if(www.responseHeaders.ContainsKey("ERROR"))
			{
				Debug.Log("Error Header : " + www.responseHeaders["ERROR"].ToString());
				
				string errorMessage = www.responseHeaders["ERROR"].ToString();
				OnRegisterError(errorMessage, ErrorType.Header);
			}
			
			else 
			{
				Debug.Log("WWW Error!: " + www.error);
				
				string errorMessage = www.error;
				OnRegisterError(errorMessage, ErrorType.Www);
			}
		}
		
		OnRegisterCompleteRequest();
	}


	/// <summary>
	/// Logs one line per top-level key of _dict, in the dictionary's enumeration order. Nested
	/// objects appear as their ToString text, so lists and maps show a type name rather than their
	/// contents.
	/// </summary>
	public void PrintDict(Dictionary<string, object> _dict)
	{
		foreach(KeyValuePair<string, object> pair in _dict)
		{
			Debug.Log("Key: " + pair.Key + " ; Value: " + pair.Value);
		}
	}
	
	#region Enum
	/// <summary>
	/// Tells an error handler where the message came from: Json for a body Status other than
	/// Success, Www for a transfer error without an ERROR header, and Header for that header's
	/// value.
	/// </summary>
	public enum ErrorType
	{
		Json,Www,Header
	};
	/// <summary>
	/// Tells DataManager.ParseGameData what kind of game payload it is receiving; each game detail
	/// or list request passes one fixed member.
	/// </summary>
	public enum GameType
	{
		Practice,QuickMatch,GroupChallenge,Tournament
	}
	#endregion Enum
}

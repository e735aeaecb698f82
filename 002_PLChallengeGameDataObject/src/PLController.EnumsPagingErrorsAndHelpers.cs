/*
 * Paging, rank loading, error routing and navigation helpers for the PLController MonoBehaviour,
 * with the enums they switch on. For a list, GetNumberOfPages turns a row count and page size into
 * a page count; NextList or PreviousList steps that list's current-page field through MoveList
 * into ShowListPage, which clamps the page, fills rows through SetListData and writes "page /
 * pages". Request failures reported by PLEngine arrive at Error, which picks a dialog and an OK
 * callback from currentPage and the error type, so SetCurrentPage must run before a request
 * starts. Rank pages load in stages: a request starts, SetUserImage fetches one picture per entry,
 * the Set...TextureData callbacks store sprites by index, and SetupRankDataPage shows the first
 * page. ResetVariables puts the paging fields, flags and notification handler back to their
 * defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PLController : MonoBehaviour {

	#region Enum

	/// <summary>
	/// The value held in currentPage selects the branch taken in Error, SetUserImage and
	/// SetupRankDataPage, and SetCurrentPage copies the old value into previousPage.
	/// </summary>
	public enum Page{
		None, Loading, PopUp, MainMenu, Guest,
		LoginUser, LoginVip, Profile, EditProfile,
		Play, Practice, PracticeStartingGame, PracticeGame,
		QuickMatch, QuickMatchStartingGame, QuickMatchGame, QuickMatchResultPage, 
		GroupChallenge, GroupChallengeStartingGame, GroupChallengeGame, GroupChallengeResult,
		Tournament, TournamentStartingGame, TournamentGame, TournamentResultPage,
		ReturningToBraneVio,
		Friend, SearchUser, FriendProfile, AddFriend, DeleteFriend,
		AcceptFriend, RejectFriend,
		Ranking, PersonalRanking, FriendsRanking, TopRanking,
		Stock, News, History, Notification, NotificationData,
		Logout, Register
	}

	/// <summary>
	/// ResetVariables puts gameplayMode back to None.
	/// </summary>
	public enum GameplayMode{
		None, QuickMatch, GroupChallenge, Tournament, Practice
	}

	/// <summary>
	/// Values start at 1, so this list runs from 1 to 10. NextList and PreviousList take an int and
	/// cast it back to this type, and an int with no case in MoveList does nothing.
	/// </summary>
	public enum ListPage{
		GroupChallenge = 1, GroupChallengeRoom, Notification, News, History, Friend, SearchUser,
		PersonalRank, FriendRank, TopRank
	}

	// Number of pages that _count rows fill at _perPage rows a page.
	private int GetNumberOfPages (int _count, int _perPage)
	{
		// Rounds up by adding perPage - 1 before the integer division. With 10 rows and 4 per
		// page: (10 + 3) / 4 = 3 pages. With 0 rows the result is 0, and a page size of zero or
		// less returns 0 so nothing is divided by it.
		return _perPage <= 0 ? 0 : (_count + _perPage - 1) / _perPage;
	}

	// Shows the list's next (NextList) or previous (PreviousList) page, staying in range.
	private void NextList (int _listPage)
	{
		// The int is cast to ListPage, then MoveList steps the matching current-page field by +1.
		MoveList ((ListPage)_listPage, 1);
	}

	private void PreviousList (int _listPage)
	{
		// Steps by -1. On page 1, ShowListPage clamps the result back to 1, so the first page is
		// shown again.
		MoveList ((ListPage)_listPage, -1);
	}

	/// <summary>
	/// Each case clears the old rows where it has a clear call, then passes current page + step
	/// with that list's page count, row count, page size and index text to ShowListPage, and stores
	/// the page it returns. Example: SetupRankDataPage sets currentTopRankPage to 0, and a step of
	/// +1 then shows page 1.
	/// </summary>
	private void MoveList (ListPage _listPage, int _step)
	{
		switch (_listPage) {
		case ListPage.GroupChallenge : ClearGroupChallengeListData (); currentGroupChallengePage = ShowListPage (_listPage, currentGroupChallengePage + _step, maxGroupChallengePages, groupChallengeCount, numberOfGroupChallengePerPage, "PlayMenu_GroupChallenge_IndexPage_Text"); break;
		case ListPage.GroupChallengeRoom : ClearGroupChallengeRoomOpponentData (); currentOpponentPage = ShowListPage (_listPage, currentOpponentPage + _step, maxOpponentPages, opponentCount, numberOfOpponentPerPage, "PlayMenu_GroupChallengeRoom_IndexPage_Text"); break;
		case ListPage.Notification : ClearNotificationListData (); currentNotificationPage = ShowListPage (_listPage, currentNotificationPage + _step, maxNotificationPages, notificationCount, numberOfNotificationPerPage, "Info_Notification_IndexPage_Text"); break;
		case ListPage.News : ClearNewsListData (); currentNewsPage = ShowListPage (_listPage, currentNewsPage + _step, maxNewsPages, newsCount, numberOfNewsPerPage, "Info_News_IndexPage_Text"); break;
		case ListPage.History : ClearHistoryListData (); currentHistoryPage = ShowListPage (_listPage, currentHistoryPage + _step, maxHistoryPages, historyCount, numberOfHistoryPerPage, "Info_History_IndexPage_Text"); break;
		// The friend and search-user lists share one set of rows: both call ClearFriendListData
		// and both write to the same FriendPage index text, but each keeps its own page counter.
		case ListPage.Friend : ClearFriendListData (); currentFriendPage = ShowListPage (_listPage, currentFriendPage + _step, maxFriendPages, friendCount, numberOfFriendPerPage, "FriendPage_IndexPage_Text"); break;
		case ListPage.SearchUser : ClearFriendListData (); currentSearchUserPage = ShowListPage (_listPage, currentSearchUserPage + _step, maxSearchUserPages, searchUserCount, numberOfSearchUserPerPage, "FriendPage_IndexPage_Text"); break;
		// The three rank lists call no clear method before filling, and all of them write to the
		// same RankPage index text.
		case ListPage.PersonalRank : currentPersonalRankPage = ShowListPage (_listPage, currentPersonalRankPage + _step, maxPersonalRankPages, personalRankCount, numberOfPersonalRankPerPage, "RankPage_IndexPage_Text"); break;
		case ListPage.FriendRank : currentFriendRankPage = ShowListPage (_listPage, currentFriendRankPage + _step, maxFriendRankPages, friendRankCount, numberOfFriendRankPerPage, "RankPage_IndexPage_Text"); break;
		case ListPage.TopRank : currentTopRankPage = ShowListPage (_listPage, currentTopRankPage + _step, maxTopRankPages, topRankCount, numberOfTopRankPerPage, "RankPage_IndexPage_Text"); break;
		}
	}

	// Fills the rows of one page of the list through SetListData and numbers it; returns the page shown.
	private int ShowListPage (ListPage _listPage, int _page, int _pages, int _count, int _perPage, string _indexText)
	{
		// Keeps the page between 1 and the page count. With 3 pages, 4 becomes 3 and 0 becomes 1.
		// With 0 pages the upper bound is raised to 1, so the page becomes 1 even though no rows
		// exist.
		_page = Mathf.Clamp (_page, 1, Mathf.Max (1, _pages));
		// Stops after _perPage rows or at the end of the data. Page 3 with 4 per page and 10 rows
		// starts at index 8, so only rows 0 and 1 are filled, with indices 8 and 9.
		for (int row = 0; row < _perPage && (_page - 1) * _perPage + row < _count; row++) {
			SetListData (row, (_page - 1) * _perPage + row, _listPage);
		}
		// An empty list shows "0 / 0" instead of "1 / 0", even though the returned page is 1.
		SetPageNumbering (_indexText, _pages == 0 ? 0 : _page, _pages);
		return _page;
	}

	// Shows "page / pages" in the list's index text.
	private void SetPageNumbering (string _textName, int _page, int _pages)
	{
		// If no text object has that name the lookup gives null and the numbering is left as it
		// was.
		PageManager.TextSetting text = PageManager.Instance.GetTextGameObject (_textName);
		if (text != null) {
			text.SetText (_page + " / " + _pages);
		}
	}

	// Gets the top rank list, in the way of the personal and friend rank lists.
	private void GetTopRankList ()
	{
		// The page is set before the request starts so that a failure goes to the TopRanking case
		// in Error, and the picture step in SetUserImage takes the TopRanking branch.
		SetCurrentPage (PLController.Page.TopRanking);
		ChangeScene ("RankPage");
		OffRankPageUi ();
		ToggleLoadingWheel (true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
		// Input stays off until Error or SetupRankDataPage turns the event system back on.
		ToggleEventSystem (false);
		StartCoroutine (PLEngine.Instance.RetrieveTopRankPageRequest (username, password, version, platform, isMember, world, "1", "999"));
	}

	/// <summary>
	/// This is the OK callback for a connection (Www) error on the TopRanking page. It closes the
	/// dialog and repeats the same request. It does not change scene or page, because currentPage
	/// is still TopRanking.
	/// </summary>
	private void RetryGetTopRankList ()
	{
		HideDialog ();
		ToggleEventSystem (false);
		ToggleLoadingWheel (true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
		StartCoroutine (PLEngine.Instance.RetrieveTopRankPageRequest (username, password, version, platform, isMember, world, "1", "999"));
	}

	// Clears the rank page's index text and empties its four rows before a new rank list loads.
	private void OffRankPageUi ()
	{
		// Shows "0 / 0" so the old page count is not left on screen while the new list loads.
		SetPageNumbering ("RankPage_IndexPage_Text", 0, 0);
		// Clears rows User1 to User4, which matches the four rows per page that ResetVariables
		// sets for each rank list.
		for (int i = 1; i <= 4; i++) {
			PageManager.Instance.GetImageGameObject ("RankPage_User" + i + "_Image").SetImage (null);
			PageManager.Instance.GetTextGameObject ("RankPage_User" + i + "_Rank_Text").SetText (string.Empty);
			PageManager.Instance.GetTextGameObject ("RankPage_User" + i + "_Name_Text").SetText (string.Empty);
		}
	}

	// Called when a profile picture of a rank page has come: shows the page again with the first rows of its list.
	private void SetupRankDataPage ()
	{
		// The wheel and input are restored before the first page is filled.
		ToggleLoadingWheel (false, false, 0, 0);
		ToggleEventSystem (true);
		switch (currentPage) {
		case Page.PersonalRanking :
			// A null list counts as 0 rows, so GetNumberOfPages returns 0 and the page shows "0 /
			// 0".
			personalRankCount = InfoData.Instance.PersonalRankUser == null ? 0 : InfoData.Instance.PersonalRankUser.Count;
			maxPersonalRankPages = GetNumberOfPages (personalRankCount, numberOfPersonalRankPerPage);
			// Setting the page to 0 and then stepping +1 through NextList always opens page 1,
			// whatever page was shown before.
			currentPersonalRankPage = 0;
			NextList ((int)ListPage.PersonalRank);
			break;
		case Page.FriendsRanking :
			// The friend rank rows come from the same PlayerData FriendList that the Friend page
			// uses.
			friendRankCount = PlayerData.Instance.FriendList == null ? 0 : PlayerData.Instance.FriendList.Count;
			maxFriendRankPages = GetNumberOfPages (friendRankCount, numberOfFriendRankPerPage);
			currentFriendRankPage = 0;
			NextList ((int)ListPage.FriendRank);
			break;
		case Page.TopRanking :
			topRankCount = InfoData.Instance.TopRankUsers == null ? 0 : InfoData.Instance.TopRankUsers.Count;
			maxTopRankPages = GetNumberOfPages (topRankCount, numberOfTopRankPerPage);
			currentTopRankPage = 0;
			NextList ((int)ListPage.TopRank);
			break;
		}
	}

	#endregion

	/// <summary>
	/// Input is turned back on and the wheel hidden first, so the dialog can be used. Each case
	/// shows a dialog for Www, Header and Json errors. Www shows a fixed reconnect message with a
	/// retry callback, while Header and Json show the text in _error. A page with no case gets no
	/// dialog, only the restored input.
	/// </summary>
	private void Error (string _error, PLEngine.ErrorType _errorType)
	{
		Debug.Log (currentPage);

		ToggleEventSystem (true);
		ToggleLoadingWheel (false, false, 0, 0);

		switch (currentPage) {
		case Page.Loading :
			// On the Loading page all three error types set errorLoading, stop loadingCoroutine
			// and send the user back to login. BackToLoginPage clears the flag again.
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				errorLoading = true;
				Debug.Log ("Www Error: " + _error);
				StopCoroutine (loadingCoroutine);
				Debug.Log ("Stop Loading");
				ShowAlertDialog ("Could not connect to server", BackToLoginPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				errorLoading = true;
				Debug.Log ("Header Error: " + _error);
				StopCoroutine (loadingCoroutine);
				Debug.Log ("Stop Loading");
				ShowAlertDialog (_error, BackToLoginPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				errorLoading = true;
				Debug.Log ("Json Error: " + _error);
				StopCoroutine (loadingCoroutine);
				Debug.Log ("Stop Loading");
				ShowAlertDialog (_error, BackToLoginPage);
			}
			break;

		// On QuickMatch, Header and Json errors only hide the wheel and leave the user on the same
		// page.
		case Page.QuickMatch :
			Debug.Log ("QuickMatchPage Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetQuickMatchDetails);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, HideLoadingWheel);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, HideLoadingWheel);
			}
			break;

		case Page.GroupChallenge :
			Debug.Log ("GroupChallengePage Error");
			ToggleLoadingWheel (false, false, 0, 0);
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetGroupChallengeList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.Tournament :
			Debug.Log ("TournamentPage Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetTournamentDetails);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.Practice :
			Debug.Log ("PracticePage Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetPracticeDetails);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		// All four starting-game pages retry with RetryStartGame after a Www error and go back
		// through BackToPlayMenu after a Header or Json error.
		case Page.QuickMatchStartingGame :
			Debug.Log ("QuickMatchStartingGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryStartGame);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			}
			break;

		case Page.GroupChallengeStartingGame :
			Debug.Log ("GroupChallengeStarting Error");
			ToggleLoadingWheel (false, false, 0, 0);
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryStartGame);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			}
			break;

		case Page.TournamentStartingGame :
			Debug.Log ("TournamentStarting Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryStartGame);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			}
			break;

		case Page.PracticeStartingGame :
			Debug.Log ("PracticeStartingGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryStartGame);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToPlayMenu);
			}
			break;

		// On all four in-game pages every error type uses ResubmitScore as its OK callback, so the
		// score is sent again whatever the error was.
		case Page.QuickMatchGame :
			Debug.Log ("QuickMatchGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, ResubmitScore);
			}
			break;

		case Page.GroupChallengeGame :
			Debug.Log ("GroupChallengeGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, ResubmitScore);
			}
			break;

		case Page.TournamentGame :
			Debug.Log ("TournamentGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, ResubmitScore);
			}
			break;

		case Page.PracticeGame :
			Debug.Log ("PracticeGame Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, ResubmitScore);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, ResubmitScore);
			}
			break;

		// On ReturningToBraneVio every error type retries the stock count request.
		case Page.ReturningToBraneVio :
			Debug.Log ("Retrieve Stock Count Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryRetrieveStockCount);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, RetryRetrieveStockCount);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, RetryRetrieveStockCount);
			}
			break;

		// On Notification, Header and Json errors only hide the wheel and leave the user on the
		// same page, as on QuickMatch.
		case Page.Notification :
			Debug.Log ("Notification Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetNotificationList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, HideLoadingWheel);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, HideLoadingWheel);
			}
			break;

		// A failed notification detail request goes back to the notification list, which
		// BackToNotificationPage reloads.
		case Page.NotificationData :
			Debug.Log ("Notification Data Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetNotificationData);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			}
			break;

		case Page.News :
			Debug.Log ("News Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetNewsList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.History :
			Debug.Log ("History Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetHistoryList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.Friend :
			Debug.Log ("Friend Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetFriendList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		// On SearchUser, Header and Json errors call ResetFriendPageContent, which turns the
		// friend page widgets back on.
		case Page.SearchUser :
			Debug.Log ("Search User Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetSearchUserList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, ResetFriendPageContent);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, ResetFriendPageContent);
			}
			break;

		// Delete and add friend errors go back to the friend's profile. Accept and reject errors
		// further down go back to the notification list.
		case Page.DeleteFriend :
			Debug.Log ("Delete Friend Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryDeleteFriendRequest);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToFriendProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToFriendProfilePage);
			}
			break;

		case Page.AddFriend :
			Debug.Log ("Add Friend Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryAddFriendRequest);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToFriendProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToFriendProfilePage);
			}
			break;

		case Page.AcceptFriend :
			Debug.Log ("Accept Friend Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryAcceptFriendRequest);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			}
			break;

		case Page.RejectFriend :
			Debug.Log ("Reject Friend Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryRejectFriendRequest);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToNotificationPage);
			}
			break;

		case Page.PersonalRanking :
			Debug.Log ("Top Ranking Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetPersonalRankList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.FriendsRanking :
			Debug.Log ("Top Ranking Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetFriendRankList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		case Page.TopRanking :
			Debug.Log ("Top Ranking Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetryGetTopRankList);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToProfilePage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToProfilePage);
			}
			break;

		// Register errors that are not connection errors go back to the register page.
		case Page.Register :
			Debug.Log ("Register Error");
			if (_errorType.Equals (PLEngine.ErrorType.Www)) {
				ShowAlertDialog ("Could not connect to server. Press Ok to reconnect", RetrySubmittion);
			} else if (_errorType.Equals (PLEngine.ErrorType.Header)) {
				ShowAlertDialog (_error, BackToRegisterPage);
			} else if (_errorType.Equals (PLEngine.ErrorType.Json)) {
				ShowAlertDialog (_error, BackToRegisterPage);
			}
			break;

		default :
			break;
		}
	}

	/// <summary>
	/// isMember decides which login page opens: the VIP page if GetIsMember returns true, otherwise
	/// the user page. errorLoading is cleared last, after the loading page and dialog are closed.
	/// </summary>
	private void BackToLoginPage ()
	{		
		if (GetIsMember ()) {
			ChangeScene ("LoginAsVipPage");
			SetCurrentPage (Page.LoginVip);
		} else {
			ChangeScene ("LoginAsUserPage");
			SetCurrentPage (Page.LoginUser);
		}

		GetRememberUsername ();
		ToggleLoadingPage (false);
		HideDialog ();
		errorLoading = false;
	}		

	/// <summary>
	/// Rebuilds the profile with SetupProfilePage before setting Profile as the current page.
	/// </summary>
	private void BackToProfilePage ()
	{
		HideDialog ();
		SetupProfilePage ();
		SetCurrentPage (Page.Profile);
	}

	/// <summary>
	/// Passing (false, true) to ToggleBraneVio hides the current page and the background but keeps
	/// the button visible. All state is then reset, and OnCompleteLogout is raised if it has any
	/// subscribers.
	/// </summary>
	private void BackToMainMenu ()
	{
		ToggleBraneVio (false, true);
		HideDialog ();
		ResetVariables ();

		if (OnCompleteLogout != null) {
			OnCompleteLogout ();
		}
	}

	/// <summary>
	/// Clears gameID before switching to the group challenge list.
	/// </summary>
	private void BackToGroupChallengeList ()
	{
		gameID = string.Empty;
		ChangeScene ("PlayMenu_GroupChallenge");
	}

	/// <summary>
	/// Clears the selected user before reloading the friend list.
	/// </summary>
	private void BackToFriendPage ()
	{
		HideDialog ();
		userID = string.Empty;
		GetFriendList ();
	}

	/// <summary>
	/// Both IDs are cleared and the page is set to Notification before the request starts, so a
	/// failure is routed to the Notification case in Error.
	/// </summary>
	private void BackToNotificationPage ()
	{
		HideDialog ();

		userID = string.Empty;
		notificationID = string.Empty;
		SetCurrentPage (Page.Notification);
		ChangeScene ("Info_Notification");
		GetNotificationList ();

	}

	/// <summary>
	/// Closes the dialog and reopens the friend's profile through OnFriendProfilePage.
	/// </summary>
	private void BackToFriendProfilePage ()
	{
		HideDialog ();
		OnFriendProfilePage ();
	}

	private void BackToHistoryPage ()
	{
		ChangeScene ("Info_History");
	}

	/// <summary>
	/// Turns back on the index buttons, the index text and its background, and the image pairs for
	/// rows 1 to 6, matching the six friends per page that ResetVariables sets. The numbering is
	/// then reset to "1 / 1".
	/// </summary>
	private void ResetFriendPageContent ()
	{
		HideDialog ();
		PageManager.Instance.GetButtonGameObject ("FriendPage_IndexPage_Previous_Button").buttonGO.SetActive (true);
		PageManager.Instance.GetButtonGameObject ("FriendPage_IndexPage_Next_Button").buttonGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("FriendPage_IndexPage_Text").textGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_IndexPage_TextBackground_Image").imageGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("FriendPage_Friend1_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend1_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend2_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend2_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend3_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend3_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend4_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend4_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend5_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend5_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend6_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("FriendPage_Friend6_Image").imageGO.SetActive (true);

		SetPageNumbering ("FriendPage_IndexPage_Text", 1, 1);			
	}

	/// <summary>
	/// OK callback for errors on the in-game pages; it sends the score again through SubmitScore.
	/// </summary>
	private void ResubmitScore ()
	{
		SubmitScore ();
	}

	/// <summary>
	/// Used as the OK callback where Error only needs the wheel hidden.
	/// </summary>
	private void HideLoadingWheel ()
	{
		ToggleLoadingWheel (false, false, 0, 0);
	}

	/// <summary>
	/// Puts the controller back to its starting state. The page sizes set here must match the
	/// number of rows on screen: 4 for ranks matches the four rows cleared by OffRankPageUi, and 6
	/// for friends matches the six rows restored by ResetFriendPageContent.
	/// </summary>
	private void ResetVariables ()
	{
		SetCurrentPage (Page.None);

		gameplayMode = GameplayMode.None;

		userID = string.Empty;
		gameID = string.Empty;
		playButtonAvailabilityCheck = 1;
		toggleIsOff = false;

		// Keeps only the text before the first '-' whenever "-M" appears in world. For example,
		// "W1-M" becomes "W1".
		if (world.Contains ("-M")) {
			string[] split = world.Split (new Char[]{ '-' });
			world = split [0];
		}

		rememberUsername = false;
		doneLoginRequest = false;
		doneButtonAvailabilityRequest = false;
		doneProfileRequest = false;
		doneNotificationRequest = false;
		doneSubmitScoreRequest = false;
		errorLoading = false;

		//GroupChallenge
		numberOfGroupChallengePerPage = 3;
		currentGroupChallengePage = 0;
		groupChallengeRowNumber = new List<int> ();
		numberOfOpponentPerPage = 3;
		currentOpponentPage = 0;

		//Notification
		numberOfNotificationPerPage = 3;
		currentNotificationPage = 0;
		notificationRowNumber = new List<int> ();

		//News
		numberOfNewsPerPage = 1;
		currentNewsPage = 0;

		//History
		numberOfHistoryPerPage = 3;
		currentHistoryPage = 0;
		historyRowNumber = new List<int> ();

		//Friend
		numberOfFriendPerPage = 6;
		currentFriendPage = 0;
		friendRowNumber = new List<int> ();
		searchUserName = string.Empty;
		numberOfSearchUserPerPage = 6;
		currentSearchUserPage = 0;
		searchUserRowNumber = new List<int> ();

		// Ranking
		numberOfPersonalRankPerPage = 4;
		currentPersonalRankPage = 0;

		numberOfFriendRankPerPage = 4;
		currentFriendRankPage = 0;

		numberOfTopRankPerPage = 4;
		currentTopRankPage = 0;

		// Removes SetupNotificationPage from the notification-complete event and adds
		// CompleteNotificationRequest in its place.
		PLEngine.Instance.OnRetrieveNotificationJobComplete -= SetupNotificationPage;
		PLEngine.Instance.OnRetrieveNotificationJobComplete += CompleteNotificationRequest;
	}

	/// <summary>
	/// Writes the amount of the first stock entry whose grade equals _stock. If no entry matches,
	/// the text is left unchanged.
	/// </summary>
	private void SetPlayerStock (string _stock, string _textObjectName)
	{
		for (int i = 0; i < PlayerData.Instance.PlayerStock.Count; i++) {
			if (PlayerData.Instance.PlayerStock [i].grade.Equals (_stock)) {
				PageManager.Instance.GetTextGameObject (_textObjectName).SetText (PlayerData.Instance.PlayerStock [i].amount);
				break;
			}
		}
	}	

	/// <summary>
	/// Hiding also hides the page currently shown by PageManager. The button is only shown when
	/// _onBraneVioButton is true and is hidden in every other case.
	/// </summary>
	private void ToggleBraneVio (bool _show, bool _onBraneVioButton = false)
	{
		if (_show) {
			braneVioBackgroundObject.SetActive (true);
		} else {
			PageManager.Instance.HidePage ();
			braneVioBackgroundObject.SetActive (false);
		}

		if (_onBraneVioButton) {
			ToggleBraneVioButton (true);
		} else {
			braneVioButtonObject.SetActive (false);
		}
	}

	public void ToggleBraneVioButton (bool _show)
	{
		if (_show) {
			braneVioButtonObject.SetActive (true);
		} else {
			braneVioButtonObject.SetActive (false);
		}
	}
		
	/// <summary>
	/// Error, SetUserImage and SetupRankDataPage all branch on currentPage, so this call has to
	/// come before a request starts.
	/// </summary>
	private void SetCurrentPage (Page _page)
	{
		previousPage = currentPage;
		currentPage = _page;

		Debug.Log ("Current Page : " + currentPage);
		Debug.Log ("Previous Page : " + previousPage);
	}

	/// <summary>
	/// Measures time with realtimeSinceStartup and yields once per frame, so the wait still ends
	/// when Time.timeScale is 0, unlike WaitForSeconds.
	/// </summary>
	private IEnumerator WaitForRealSeconds (float time)
	{
		float start = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}

	private void ChangeScene (int _sceneInt)
	{
		IOManager.Instance.ChangeScene (_sceneInt);
	}

	/// <summary>
	/// The name version logs the scene name and passes false as the second argument to
	/// IOManager.ChangeScene.
	/// </summary>
	private void ChangeScene (string _sceneName)
	{
		Debug.Log ("Changing scene to " + _sceneName);
		IOManager.Instance.ChangeScene (_sceneName, false);
	}

	/// <summary>
	/// The isMember string is compared to "True" ignoring case, so "true" and "TRUE" both count.
	/// The static string.Equals returns false for null.
	/// </summary>
	private bool GetIsMember ()
	{
		if (string.Equals (isMember, "True", StringComparison.OrdinalIgnoreCase)) {
				return true;
		} else {
			return false;
		}
	}

	private void ToggleEventSystem (bool _toggle)
	{
		if (_toggle) {
			eventSystem.SetActive (true);
		} else {
			eventSystem.SetActive (false);
		}
	}

	/// <summary>
	/// Makes a sprite from the whole downloaded texture, with its pivot at the centre and 100
	/// pixels per unit. It is stored at _index, which is the loop index that SetUserImage passed
	/// with the request.
	/// </summary>
	public void SetPersonalTextureData (WWW _www, int _index)
	{
		Sprite sprite = Sprite.Create (_www.texture, new Rect (0, 0, _www.texture.width, _www.texture.height), new Vector2 (0.5f, 0.5f), 100f);
		InfoData.Instance.PersonalRankUser [_index].ProfilePicTexture = sprite;
			
	}

	/// <summary>
	/// Used by both the Friend and FriendsRanking pages, because both take their pictures from
	/// PlayerData FriendList.
	/// </summary>
	public void SetFriendTextureData (WWW _www, int _index)
	{
		Sprite sprite = Sprite.Create (_www.texture, new Rect (0, 0, _www.texture.width, _www.texture.height), new Vector2 (0.5f, 0.5f), 100f);
		PlayerData.Instance.FriendList [_index].ProfilePicTexture = sprite;
	}

	public void SetTopTextureData (WWW _www, int _index)
	{
		Sprite sprite = Sprite.Create (_www.texture, new Rect (0, 0, _www.texture.width, _www.texture.height), new Vector2 (0.5f, 0.5f), 100f);
		InfoData.Instance.TopRankUsers [_index].ProfilePicTexture = sprite;
	}

	/// <summary>
	/// Starts one picture request per list entry and passes the entry's index so the callback
	/// stores the sprite in the right place. When the Friend or FriendsRanking list is null or
	/// empty, no callback will ever come, so the setup method is called straight away.
	/// </summary>
	public void SetUserImage ()
	{
		switch (currentPage) {
		case Page.Friend :
			if (PlayerData.Instance.FriendList != null) {				
				for (int i = 0; i < PlayerData.Instance.FriendList.Count; i++) {
					StartCoroutine (PLEngine.Instance.RetrievePictureRequest (PlayerData.Instance.FriendList [i].ProfilePicURL, i, SetFriendTextureData));
				}
			}
			if (PlayerData.Instance.FriendList == null || PlayerData.Instance.FriendList.Count == 0) {
				SetupFriendPage (); // no picture to wait for
			}
			break;

		case Page.PersonalRanking :
			if (InfoData.Instance.PersonalRankUser != null) {

				for (int i = 0; i < InfoData.Instance.PersonalRankUser.Count; i++) {
					StartCoroutine (PLEngine.Instance.RetrievePictureRequest (InfoData.Instance.PersonalRankUser [i].ProfilePicURL, i, SetPersonalTextureData));
				}
			}
			break;

		case Page.FriendsRanking :
			if (PlayerData.Instance.FriendList != null) {				
				for (int i = 0; i < PlayerData.Instance.FriendList.Count; i++) {
					StartCoroutine (PLEngine.Instance.RetrievePictureRequest (PlayerData.Instance.FriendList [i].ProfilePicURL, i, SetFriendTextureData));
				}
			}
			if (PlayerData.Instance.FriendList == null || PlayerData.Instance.FriendList.Count == 0) {
				SetupRankDataPage (); // no picture to wait for
			}
			break;

		case Page.TopRanking :
			if (InfoData.Instance.TopRankUsers != null) {

				for (int i = 0; i < InfoData.Instance.TopRankUsers.Count; i++) {
					StartCoroutine (PLEngine.Instance.RetrievePictureRequest (InfoData.Instance.TopRankUsers [i].ProfilePicURL, i, SetTopTextureData));
				}
			}
			break;

		default :
			break;
		}
	}

}

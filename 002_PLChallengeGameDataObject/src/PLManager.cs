/*
 * Runs the game's online layer as one persistent MonoBehaviour. At startup it finds its UI screens
 * by tag, then switches between them and calls a web API for login, game starts, score submission,
 * played-time ticks, friends, leaderboards, tournaments, history and adverts. Most server calls
 * have the same shape: a public method builds the URL and credential fields from PlayerPrefs, then
 * starts a coroutine that waits on the WWW request, parses the reply with MiniJSON, and either
 * stores the results in a public list with a matching flag or shows the error overlay. The loading
 * and error overlays work by disabling every active object outside a tag allow-list and recording
 * it in disabledScreensGO, which CloseLoadingScreen turns back on. plGameMode and plGameState
 * carry the flow between calls: a start request sets the mode, Update counts played time while a
 * playing mode is set, SubmitScore routes by mode, and ShowGameHomeScreen picks a screen or a
 * re-login from the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Manager script for the branevio tournament mode
/// </summary>
public class PLManager : MonoBehaviour {

	
	// === Delegate Functions ===
	public delegate void OpenBraneVioDelegate ();
	/// <summary>
	/// Each action has three hooks: before, core and after. For starting games and submitting
	/// scores, the before hook fires when the request is sent, and the core and after hooks fire
	/// only once the response arrives without a transport error. A failed request therefore fires
	/// only the before hook.
	/// </summary>
	public OpenBraneVioDelegate openBraneVioDelegate;
	
	public delegate void BeforeOpenBraneVioDelegate ();
	public BeforeOpenBraneVioDelegate beforeOpenBraneVioDelegate;
	
	public delegate void AfterOpenBraneVioDelegate ();
	public AfterOpenBraneVioDelegate afterOpenBraneVioDelegate;
	
	public delegate void UserLoginDelegate ();
	public UserLoginDelegate userLoginDelegate;
	
	public delegate void BeforeUserLoginDelegate ();
	public BeforeUserLoginDelegate beforeUserLoginDelegate;
	
	public delegate void AfterUserLoginDelegate ();
	public AfterUserLoginDelegate afterUserLoginDelegate;
	
	public delegate void VIPLoginDelegate ();
	public VIPLoginDelegate vipLoginDelegate;
	
	public delegate void BeforeVIPLoginDelegate ();
	public BeforeVIPLoginDelegate beforeVIPLoginDelegate;
	
	public delegate void AfterVIPLoginDelegate ();
	public AfterVIPLoginDelegate afterVIPLoginDelegate;
	
	public delegate void StartGuestGameDelegate ();
	public StartGuestGameDelegate startGuestGameDelegate;
	
	public delegate void BeforeStartGuestGameDelegate ();
	public BeforeStartGuestGameDelegate beforeStartGuestGameDelegate;
	
	public delegate void AfterStartGuestGameDelegate ();
	public AfterStartGuestGameDelegate afterStartGuestGameDelegate;
	
	public delegate void StartSingleGameDelegate ();
	public StartSingleGameDelegate startSingleGameDelegate;
	
	public delegate void BeforeStartSingleGameDelegate ();
	public BeforeStartSingleGameDelegate beforeStartSingleGameDelegate;
	
	public delegate void AfterStartSingleGameDelegate ();
	public AfterStartSingleGameDelegate afterStartSingleGameDelegate;
	
	public delegate void StartPVPGameDelegate ();
	public StartPVPGameDelegate startPVPGameDelegate;
	
	public delegate void BeforeStartPVPGameDelegate ();
	public BeforeStartPVPGameDelegate beforeStartPVPGameDelegate;
	
	public delegate void AfterStartPVPGameDelegate ();
	public AfterStartPVPGameDelegate afterStartPVPGameDelegate;
	
	public delegate void StartGroupChallengeDelegate ();
	public StartGroupChallengeDelegate startGroupChallengeDelegate;
	
	public delegate void BeforeStartGroupChallengeDelegate ();
	public BeforeStartGroupChallengeDelegate beforeStartGroupChallengeDelegate;
	
	public delegate void AfterStartGroupChallengeDelegate ();
	public AfterStartGroupChallengeDelegate afterStartGroupChallengeDelegate;
	
	public delegate void SubmitScoreDelegate ();
	public SubmitScoreDelegate submitScoreDelegate;
	
	public delegate void BeforeSubmitScoreDelegate ();
	public BeforeSubmitScoreDelegate beforeSubmitScoreDelegate;
	
	public delegate void AfterSubmitScoreDelegate ();
	public AfterSubmitScoreDelegate afterSubmitScoreDelegate;
	
	public delegate void GameOverDelegate ();
	public GameOverDelegate gameOverDelegate;
	
	public delegate void BeforeGameOverDelegate ();
	public BeforeGameOverDelegate beforeGameOverDelegate;
	
	public delegate void AfterGameOverDelegate ();
	public AfterGameOverDelegate afterGameOverDelegate;
	
	public delegate void ShowMainMenuDelegate ();
	public ShowMainMenuDelegate showMainMenuDelegate;
	
	public delegate void BeforeShowMainMenuDelegate ();
	public BeforeShowMainMenuDelegate beforeShowMainMenuDelegate;
	
	public delegate void AfterShowMainMenuDelegate ();
	public AfterShowMainMenuDelegate afterShowMainMenuDelegate;
	
	public delegate void LogoutDelegate ();
	public LogoutDelegate logoutDelegate;
	
	public delegate void BeforeLogoutDelegate ();
	public BeforeLogoutDelegate beforeLogoutDelegate;
	
	public delegate void AfterLogoutDelegate ();
	public AfterLogoutDelegate afterLogoutDelegate;
	
	/// <summary>
	/// Fires on every successful login, before any screen is chosen. afterUserLoginDelegate and
	/// afterVIPLoginDelegate fire only on the branch with no target screen and no game over.
	/// </summary>
	public delegate void AfterLoginDelegate ();
	public AfterLoginDelegate afterLoginDelegate;
	
	
	/// <summary>
	/// Set by the first instance to run Awake. Later instances destroy themselves, so code reaching
	/// Instance sees the one kept across scene loads.
	/// </summary>
	[HideInInspector]
	public static PLManager Instance;
	/// <summary>
	/// ResubmitScore sends this value. This class only reads it, so a caller has to store the score
	/// here before a non-OK status or the error close button can retry the submission.
	/// </summary>
	[HideInInspector]
	public double tempScore;
	/// <summary>
	/// Close button of the error overlay. Awake points its inGameErrorDelegate at ResubmitScore.
	/// </summary>
	private ERCloseButton errorCloseButton;
	private GameObject friendsScreenGO;
	private GameObject groupChallengeScreen1GO;
	private GameObject groupChallengeScreen2GO;
	private GameObject historyScreenGO;
	private GameObject homeScreenGO;
	private GameObject incomingScreenGO;
	private GameObject leaderboardScreenGO;
	private GameObject loginScreenGO;
	private GameObject practiceScreenGO;
	private GameObject searchFriendsScreenGO;
	private GameObject settingsScreenGO;
	private GameObject signUpScreen1GO;
	private GameObject signUpScreen2GO;
	private GameObject stockScreenGO;
	private GameObject tournamentScreenGO;
	private GameObject versusScreenGO;
	/// <summary>
	/// Start uses this to choose braneVioProductionAPI over braneVioStagingAPI, unless
	/// PL_SERVER_URL overrides both.
	/// </summary>
	public bool isProduction;
	public Texture2D coinTexture;
	public Texture2D gemNonMemberTexture;
	public Texture2D gemGrade1Texture;
	public Texture2D gemGrade2Texture;
	public Texture2D gemGrade3Texture;
	public Texture2D gemGrade4Texture;
	public Texture2D gemGrade5Texture;
	public Texture2D gemGrade6Texture;
	/// <summary>
	/// Sent as the world parameter in every auth request. Members get the same value with "-M"
	/// appended, so "POCKET" becomes "POCKET-M".
	/// </summary>
	public string gameWorld = "POCKET";
	public string gemNonMemberName = "Gold";
	public string gemMemberName = "Gem";
	public int gemMinimum = 10;
	public int gemMaximum = 30;
	public int gemIncrement = 10;
	
	// ----------------------------- Advert Section -------------------------------
	public bool isAdvert = true;
	/// <summary>
	/// Seconds between advert refreshes. Update counts them only while the loaded level is
	/// "BraneVio".
	/// </summary>
	public float adRefreshTime = 60f;
	private float adCurrentTime;
	public string adSourceURL = "http://www.game-portal.example/adsMAPI.aspx";
	private Texture2D adImageTexture;
	/// <summary>
	/// Kept across refreshes. A later advert response without imageURL leaves the old value in
	/// place, so the old image is downloaded again.
	/// </summary>
	private string adImageURL = string.Empty;
	/// <summary>
	/// Stays empty until an advert response carries navigateURL. LoadAdvertLink does nothing while
	/// it is empty.
	/// </summary>
	private string adNavigateURL = string.Empty;
	// ----------------------------------------------------------------------------
	
	
	[HideInInspector]
	public GameObject backdropGO;
	[HideInInspector]
	public GameObject menuGO;
	[HideInInspector]
	public GameObject openMenuButtonGO;
	[HideInInspector]
	public GameObject errorScreenGO;
	[HideInInspector]
	public GameObject loadingScreenGO;
	[HideInInspector]
	public GameObject plCameraGO;
	[HideInInspector]
	public GameObject advertGO;
	[HideInInspector]
	public Camera plCamera;
	[HideInInspector]
	public Camera mainCamera;
	/// <summary>
	/// Objects switched off by DisplayLoadingScreen or DisplayErrorScreen. CloseLoadingScreen
	/// switches them back on and then replaces this list with a new empty one.
	/// </summary>
	[HideInInspector]
	public List<GameObject> disabledScreensGO;
	/// <summary>
	/// Holds every direct child of this object, collected in Awake; CloseBraneVio deactivates each
	/// one.
	/// </summary>
	[HideInInspector]
	public List<GameObject> plScreensGO;
	[HideInInspector]
	public List<GameObject> camerasGO;
	/// <summary>
	/// Base URL put in front of every API path. It stays empty until Start chooses it.
	/// </summary>
	[HideInInspector]
	public string braneVioAPI;
	/// <summary>
	/// Current play mode. The start-request handlers set it; score handling, login, StartMainMenu
	/// and ClearGameVariables clear it back to NO_MODE.
	/// </summary>
	public PLGameMode plGameMode;
	/// <summary>
	/// Seconds of play reported so far. It is reset to 0 when a game starts and grows by whole
	/// updateInterval steps in UpdatePlayedTime.
	/// </summary>
	[HideInInspector]
	public int updateTime;
	/// <summary>
	/// Seconds of play between played-time reports. The same value is posted as the time field.
	/// </summary>
	[HideInInspector]
	public float updateInterval = 10f;
	[HideInInspector]
	public float tableScrollOffset = 3f;
	/// <summary>
	/// Play time built up since the last report. It only advances in Update while a single, PVP or
	/// group challenge mode is set.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Each list keeps an order/asc pair holding the last values sent. ShowScreen and follow-up
	/// requests reuse these pairs when they refetch, and ClearGameVariables restores these
	/// defaults.
	/// </summary>
	[HideInInspector]
	public string inOrder = "ORDER_BY_NAME";
	[HideInInspector]
	public long trLeague = 1;
	[HideInInspector]
	public string trRanking = "beginner";
	[HideInInspector]
	public string trOrder = "ORDER_BY_POS";
	[HideInInspector]
	public string trLeagueName = "LEAGUE";
	[HideInInspector]
	public string hsOrder = "ORDER_BY_DATE";
	[HideInInspector]
	public long lbLeague = 1;
	[HideInInspector]
	public string lbType = "DAILY";
	[HideInInspector]
	public string lbOrder = "ORDER_BY_POS";
	[HideInInspector]
	public string lbLeagueName = "LEAGUE";
	[HideInInspector]
	public List<PLPlayerDataObject.PLPlayerData> friendsPlayers = new List<PLPlayerDataObject.PLPlayerData>();
	[HideInInspector]
	public string frOrder = "ORDER_BY_NAME";
	[HideInInspector]
	public List<PLPlayerDataObject.PLPlayerData> searchFriendsPlayers = new List<PLPlayerDataObject.PLPlayerData>();
	[HideInInspector]
	public List<PLChallengeGameDataObject.PLChallengeGameData> groupChallengeGames = new List<PLChallengeGameDataObject.PLChallengeGameData>();
	[HideInInspector]
	public PLChallengeGameDataObject.PLChallengeGameData selectedGroupChallengeGame = new PLChallengeGameDataObject.PLChallengeGameData();
	/// <summary>
	/// The screens that HideActiveScreens switches off. Awake fills it with the tagged screens plus
	/// the error and loading overlays, and ShowGameHomeScreen may append an instantiated home
	/// screen.
	/// </summary>
	private List<GameObject> activeScreensGO;
	/// <summary>
	/// Id returned by the single-play request and posted with the single score. Login and
	/// ClearGameVariables set it back to 0.
	/// </summary>
	[HideInInspector]
	public long singleGameID;
	[HideInInspector]
	public bool isSingleScoreSuccessful;
	/// <summary>
	/// Each start call zeroes the other id, so after a start only one of pvpGameID and
	/// groupChallengeGameID is nonzero. ShowGameHomeScreen sends whichever is set as the game of
	/// its re-login.
	/// </summary>
	[HideInInspector]
	public long pvpGameID;
	[HideInInspector]
	public bool isPVPScoreSuccessful;
	[HideInInspector]
	public long groupChallengeGameID;
	[HideInInspector]
	public bool isGroupChallengeScoreSuccessful;
	[HideInInspector]
	public List<PLGameDataObject.PLGameData> incomingGames;
	/// <summary>
	/// A flag beside a list turns true once the matching response has been parsed into that list.
	/// isGroupChallengeGames also turns true when Group Challenge Screen 2 opens.
	/// ClearGameVariables sets them all back to false.
	/// </summary>
	[HideInInspector]
	public bool isIncomingGames;
	[HideInInspector]
	public bool inAsc;
	[HideInInspector]
	public List<PLGameDataObject.PLGameData> tournamentGames;
	[HideInInspector]
	public bool isTournamentGames;
	[HideInInspector]
	public bool trAsc;
	[HideInInspector]
	public List<PLLeagueDataObject.PLLeagueData> leagues;
	[HideInInspector]
	public bool isLeagues;
	[HideInInspector]
	public PLGameDataObject.PLGameData pvpResult;
	[HideInInspector]
	public List<PLGemsDataObject.PLGemsData> gemsStock;
	[HideInInspector]
	public bool isGemsStock;
	[HideInInspector]
	public List<PLHistoryDataObject.PLHistoryData> historyGames;
	[HideInInspector]
	public bool isHistoryGames;
	[HideInInspector]
	public bool hsAsc;
	[HideInInspector]
	public List<PLPlayerDataObject.PLPlayerData> leaderboardPlayers;
	[HideInInspector]
	public bool isLeaderboardPlayers;
	[HideInInspector]
	public bool lbAsc;
	[HideInInspector]
	public bool isFriendsPlayers;
	[HideInInspector]
	public bool isAddDeleteFriend;
	[HideInInspector]
	public bool frAsc;
	[HideInInspector]
	public bool isSearchFriendsPlayers;
	[HideInInspector]
	public bool isGroupChallengeGames;

	
	/// <summary>
	/// BraneVio State
	/// </summary>
	public enum PLState {
		ACTIVE,
		INACTIVE
	};
	/// <summary>
	/// ACTIVE after an open for a login or a game over, or an open by screen name. INACTIVE after
	/// CloseBraneVio, ClosePL or any other open.
	/// </summary>
	public PLState plState = PLState.INACTIVE;
	
	/// <summary>
	/// BraneVio game mode
	/// </summary>
	public enum PLGameMode {
		/// <summary>
		/// The aliases below share values with these modes. ArcadePlay, ScoreChallenge and
		/// GrandPrize equal SINGLE_MODE, PVP_MODE and GROUP_CHALLENGE_MODE; govCOD and gameOver
		/// equal NO_MODE. Update and SubmitScore treat each pair the same, and ToString on a shared
		/// value may print either name.
		/// </summary>
		NO_MODE,
		GUEST_MODE,
		SINGLE_MODE,
		PVP_MODE,
		GROUP_CHALLENGE_MODE,
		// Names the game's screens use for these modes.
		ArcadePlay = SINGLE_MODE, ScoreChallenge = PVP_MODE, GrandPrize = GROUP_CHALLENGE_MODE,
		govCOD = NO_MODE, gameOver = NO_MODE
	};
	
	/// <summary>
	/// BraneVio game state
	/// </summary>
	public enum PLGameState {
		/// <summary>
		/// pauseResume has USER_LOGIN's value, so OpenBraneVio and ShowGameHomeScreen handle it
		/// exactly like a user login.
		/// </summary>
		GUEST,
		USER_LOGIN,
		VIP_LOGIN,
		MAIN_MENU,
		GAME_OVER,
		pauseResume = USER_LOGIN
	};
	/// <summary>
	/// Set by OpenBraneVio(PLGameState) and ClosePL. It drives ShowGameHomeScreen when no screen
	/// name is given, and LoginUserRequest turns GAME_OVER into USER_LOGIN or VIP_LOGIN.
	/// </summary>
	public PLGameState plGameState = PLGameState.MAIN_MENU;
	
	/// <summary>
	/// LoadWebsite opens this address.
	/// </summary>
	public string braneVioWebsite = "http://www.game-portal.example/";
	public string braneVioStagingAPI = "http://203.0.113.10";
	public string braneVioProductionAPI = "http://connect.game-portal.example";
	/// <summary>
	/// Sent with every login and auth request, and shown in the outdated-version dialog.
	/// </summary>
	public string plVersion = "3.0";
	/// <summary>
	/// Appended to the store link that RedirectAppStore opens.
	/// </summary>
	public string bundleIdentifier = string.Empty;
	public string appName = string.Empty;

	/// <summary>
	/// Every hook points here until host code replaces it. Invoking an unassigned hook then does
	/// nothing instead of throwing on a null delegate.
	/// </summary>
	void InitDelegate() {}
	
	/// <summary>
	/// Sets up the singleton, applies the remember-me choice, resets the hooks and finds the
	/// screens by tag. It ends with every child hidden, so the other methods rely on it having run.
	/// </summary>
	void Awake() {
		//if singleton exists, destroy the newly added, else keep this instance
		if(Instance != null) {
			// A second manager removes itself at once. Returning skips the rest of Awake, so the
			// PlayerPrefs clearing and tag lookups do not run again for it.
			DestroyImmediate(gameObject);
			Debug.Log("Destroy Immediate");
			return;
		}
		else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
			Debug.Log("Dont Destroy");
		}
		
		// The flag is stored as text. Boolean.Parse accepts "true" or "false" in any case and
		// throws on any other text.
		bool isRememberMe = false;
		if(PlayerPrefs.HasKey("isRememberMe")) {
			isRememberMe = Boolean.Parse(PlayerPrefs.GetString("isRememberMe"));
		}
		
		if(isRememberMe) {
			Debug.Log("Is Remember Me");
		}
		else {
			Debug.Log("No Remember Me, clearing AuthDetails");
			// Without remember-me, the cached user, times, ranking and state are wiped at startup,
			// so a restart does not carry over the previous session. RemoveAuthDetails below drops
			// the underscore-prefixed credentials that the request helpers read.
			if (PlayerPrefs.HasKey("currentUser")) {
				PlayerPrefs.DeleteKey("currentUser");
			}
			if (PlayerPrefs.HasKey("username")) {
				PlayerPrefs.DeleteKey("username");
			}
			if (PlayerPrefs.HasKey("password")) {
				PlayerPrefs.DeleteKey("password");
			}
			if(PlayerPrefs.HasKey("isRememberMe")) {
				PlayerPrefs.DeleteKey("isRememberMe");
			}
			if(PlayerPrefs.HasKey("remainingHours")) {
				PlayerPrefs.DeleteKey("remainingHours");
			}
			if(PlayerPrefs.HasKey("remainingMinutes")) {
				PlayerPrefs.DeleteKey("remainingMinutes");
			}
			if(PlayerPrefs.HasKey("playedTime")) {
				PlayerPrefs.DeleteKey("playedTime");
			}
			if(PlayerPrefs.HasKey("remainingPlayedTime")) {
				PlayerPrefs.DeleteKey("remainingPlayedTime");
			}
			if(PlayerPrefs.HasKey("tournamentRanking")) {
				PlayerPrefs.DeleteKey("tournamentRanking");
			}
			if(PlayerPrefs.HasKey("PLGameState")) {
				PlayerPrefs.DeleteKey("PLGameState");
			}
			plGameMode = PLGameMode.NO_MODE;
			
			RemoveAuthDetails();
		}
		
		// Every hook is reset here, so any handler assigned before Awake ran is replaced by the
		// no-op.
		openBraneVioDelegate = InitDelegate;
		beforeOpenBraneVioDelegate = InitDelegate;
		afterOpenBraneVioDelegate = InitDelegate;
		userLoginDelegate = InitDelegate;
		beforeUserLoginDelegate = InitDelegate;
		afterUserLoginDelegate = InitDelegate;
		vipLoginDelegate = InitDelegate;
		beforeVIPLoginDelegate = InitDelegate;
		afterVIPLoginDelegate = InitDelegate;
		startGuestGameDelegate = InitDelegate;
		beforeStartGuestGameDelegate = InitDelegate;
		afterStartGuestGameDelegate = InitDelegate;
		startSingleGameDelegate = InitDelegate;
		beforeStartSingleGameDelegate = InitDelegate;
		afterStartSingleGameDelegate = InitDelegate;
		startPVPGameDelegate = InitDelegate;
		beforeStartPVPGameDelegate = InitDelegate;
		afterStartPVPGameDelegate = InitDelegate;
		startGroupChallengeDelegate = InitDelegate;
		beforeStartGroupChallengeDelegate = InitDelegate;
		afterStartGroupChallengeDelegate = InitDelegate;
		submitScoreDelegate = InitDelegate;
		beforeSubmitScoreDelegate = InitDelegate;
		afterSubmitScoreDelegate = InitDelegate;
		gameOverDelegate = InitDelegate;
		beforeGameOverDelegate = InitDelegate;
		afterGameOverDelegate = InitDelegate;
		showMainMenuDelegate = InitDelegate;
		beforeShowMainMenuDelegate = InitDelegate;
		afterShowMainMenuDelegate = InitDelegate;
		logoutDelegate = InitDelegate;
		beforeLogoutDelegate = InitDelegate;
		afterLogoutDelegate = InitDelegate;
		afterLoginDelegate = InitDelegate;
		
		activeScreensGO = new List<GameObject>();
		
		// FindGameObjectWithTag returns only active objects, so each overlay is looked up while
		// still active and switched off right after. A tag that is not found gives null;
		// HideActiveScreens skips null entries, but the SetActive and GetComponent calls here
		// throw on it.
		openMenuButtonGO = GameObject.FindGameObjectWithTag("OpenMenuButton");
		menuGO = GameObject.FindGameObjectWithTag("MainMenu");
		advertGO = GameObject.FindGameObjectWithTag("Advert");
		// Starts the first advert download. SetAdImage right after finds no texture yet, because
		// the coroutine only resumes when the request finishes, so it changes nothing at this
		// point.
		RetrieveAdvert();
		SetAdImage();
		errorScreenGO = GameObject.FindGameObjectWithTag("ERScreen");
		errorCloseButton = GameObject.FindGameObjectWithTag("ERCloseButton").GetComponent<ERCloseButton>();
		// Closing the error overlay resubmits tempScore, using whatever plGameMode holds at that
		// moment.
		errorCloseButton.inGameErrorDelegate = ResubmitScore;
		errorScreenGO.SetActive(false);
		backdropGO = GameObject.FindGameObjectWithTag("Backdrop");
		backdropGO.SetActive(false);
		loadingScreenGO = GameObject.FindGameObjectWithTag("LDScreen");
		loadingScreenGO.SetActive(false);
		plCameraGO = GameObject.FindGameObjectWithTag("PLCamera");
		plCameraGO.SetActive(false);
		disabledScreensGO = new List<GameObject>();
		friendsScreenGO = GameObject.FindGameObjectWithTag("FRScreen");
		groupChallengeScreen1GO = GameObject.FindGameObjectWithTag("GCScreen1");
		groupChallengeScreen2GO = GameObject.FindGameObjectWithTag("GCScreen2");
		historyScreenGO = GameObject.FindGameObjectWithTag("HSScreen");
		homeScreenGO = GameObject.FindGameObjectWithTag("HMScreen");
		incomingScreenGO = GameObject.FindGameObjectWithTag("INScreen");
		leaderboardScreenGO = GameObject.FindGameObjectWithTag("LBScreen");
		loginScreenGO = GameObject.FindGameObjectWithTag("LGScreen");
		practiceScreenGO = GameObject.FindGameObjectWithTag("PRScreen");
		searchFriendsScreenGO = GameObject.FindGameObjectWithTag("SFScreen");
		settingsScreenGO = GameObject.FindGameObjectWithTag("STScreen");
		signUpScreen1GO = GameObject.FindGameObjectWithTag("SUScreen1");
		signUpScreen2GO = GameObject.FindGameObjectWithTag("SUScreen2");
		stockScreenGO = GameObject.FindGameObjectWithTag("SKScreen");
		tournamentScreenGO = GameObject.FindGameObjectWithTag("TRScreen");
		versusScreenGO = GameObject.FindGameObjectWithTag("VSScreen");
		// plCamera comes from the PL camera object found above; mainCamera is the camera tagged
		// MainCamera.
		plCamera = plCameraGO.camera;
		mainCamera = Camera.main;
		
		// The two overlays are added at the end of this list, so every HideActiveScreens call also
		// switches the error and loading screens off.
		activeScreensGO.Add(friendsScreenGO);
		activeScreensGO.Add(groupChallengeScreen1GO);
		activeScreensGO.Add(groupChallengeScreen2GO);
		activeScreensGO.Add(historyScreenGO);
		activeScreensGO.Add(homeScreenGO);
		activeScreensGO.Add(incomingScreenGO);
		activeScreensGO.Add(leaderboardScreenGO);
		activeScreensGO.Add(loginScreenGO);
		activeScreensGO.Add(practiceScreenGO);
		activeScreensGO.Add(searchFriendsScreenGO);
		activeScreensGO.Add(settingsScreenGO);
		activeScreensGO.Add(signUpScreen1GO);
		activeScreensGO.Add(signUpScreen2GO);
		activeScreensGO.Add(stockScreenGO);
		activeScreensGO.Add(tournamentScreenGO);
		activeScreensGO.Add(versusScreenGO);
		activeScreensGO.Add(errorScreenGO);
		activeScreensGO.Add(loadingScreenGO);
		
		// Collected after the lookups, so the list covers every child, including the ones just
		// switched off.
		plScreensGO = new List<GameObject>();
		for(int i = 0; i < transform.childCount; i++) {
			plScreensGO.Add(transform.GetChild(i).gameObject);
		}
		
		// Leaves the UI closed and plState INACTIVE until an OpenBraneVio call.
		CloseBraneVio();
	}
	
	/// <summary>
	/// Inits the branevio.
	/// </summary>
	public void InitBraneVio(){
	}
	
	/// <summary>
	/// Chooses the API base once, after every Awake has run.
	/// </summary>
	void Start () {
		Debug.Log(isProduction);
		
		if(isProduction){
			braneVioAPI = braneVioProductionAPI;
		}
		else{
			braneVioAPI = braneVioStagingAPI;
		}
		// PL_SERVER_URL, when set, points every request at that server (e.g. the stand-in on this machine).
		string serverURL = System.Environment.GetEnvironmentVariable("PL_SERVER_URL");
		// The override wins over isProduction. Trailing slashes are trimmed because each API path
		// brings its own leading "/"; a value ending in "/" would otherwise produce "//api/...".
		if(!string.IsNullOrEmpty(serverURL)) braneVioAPI = serverURL.TrimEnd('/');
		
		Debug.Log (braneVioAPI);
	}
	
	/// <summary>
	/// Runs two timers: played-time reporting during a game, and advert refresh while the BraneVio
	/// level is loaded.
	/// </summary>
	void Update () {
		// Update user playtime
		if(plGameMode == PLGameMode.SINGLE_MODE || plGameMode == PLGameMode.PVP_MODE || plGameMode == PLGameMode.GROUP_CHALLENGE_MODE) {
			// Only the three playing modes count time, so guest play and menus never report any.
			currentTime += Time.deltaTime;
			if(currentTime >= updateInterval) {
				UpdatePlayedTime();
				// Resetting to 0 drops any overshoot. At 60 fps the report fires on the frame
				// where the total first reaches 10, and the fraction past 10 is lost.
				currentTime = 0;
			}
		}
		
		// Retrieve ads information from internet
		if(Application.loadedLevelName == "BraneVio") {
			// The advert timer only advances on the BraneVio level, so it pauses on other levels
			// rather than resetting.
			adCurrentTime += Time.deltaTime;
			if(adCurrentTime >= adRefreshTime) {
				Debug.Log("Times up! Time to retrieve ads");
				adCurrentTime = 0;
				RetrieveAdvert();
			}
		}

	}
	
	/// <summary>
	/// Hides all active screens, check for the availability of login details and show the specified screen (if specified) or show the screen depending on branevio game state.
	/// </summary>
	/// <param name='screen'>
	/// Screen.
	/// </param>
	public void ShowGameHomeScreen(string screen) {
		// Every tracked screen goes off first; whichever branch runs below turns on what it needs.
		HideActiveScreens();
		
		bool isRememberMe = false;
		if(PlayerPrefs.HasKey("isRememberMe")) {
			isRememberMe = Boolean.Parse(PlayerPrefs.GetString("isRememberMe"));
		}
		
		// A named screen means a direct jump. The stored credentials are replayed through
		// LoginUser, and its response handler opens that screen. With no stored _username, nothing
		// is shown.
		if(screen != string.Empty) {
			if(PlayerPrefs.HasKey("_username")) {
				// pvpGameID is sent as the game even on this path, for example 0 after a login
				// reset.
				LoginUser(PlayerPrefs.GetString("_username"), PlayerPrefs.GetString("_password"), PlayerPrefs.GetString("_isMember") == "true", pvpGameID, screen);
			}
			else {
				Debug.Log("Unable to show screen, user has not logged in");
			}
		}
		else {
			// With no screen name the state decides. GUEST and MAIN_MENU are tested before
			// remember-me, so the flag only matters for the other states.
			if(plGameState == PLGameState.GUEST) {
				StartGuestGame();
			}
			else if(plGameState == PLGameState.MAIN_MENU) {
				// MAIN_MENU closes the UI instead of showing a screen.
				CloseBraneVio();
			}
			else if(isRememberMe || plGameState == PLGameState.GAME_OVER) {
				// After a game over, the game-over hooks run before the re-login whose response
				// shows the result.
				if(plGameState == PLGameState.GAME_OVER) {
					beforeGameOverDelegate();
					gameOverDelegate();
				}
				
				// After guest play, a home screen prefab is instantiated from Resources and
				// tracked, so later HideActiveScreens calls hide it too. loginScreenGO now points
				// at this copy.
				if(plGameMode == PLGameMode.GUEST_MODE) {
					plGameMode = PLGameMode.NO_MODE;
					loginScreenGO = (GameObject)Instantiate(Resources.Load("Game Home Screen"));
					activeScreensGO.Add(loginScreenGO);
				}
				else {
					// The re-login sends the id of the game just played: the PVP id first, then
					// the group challenge id, else 0. LoginUserRequest then looks for a pvp or
					// tournament entry in the response.
					if(pvpGameID != 0) {
						LoginUser(PlayerPrefs.GetString("_username"), PlayerPrefs.GetString("_password"), PlayerPrefs.GetString("_isMember") == "true", pvpGameID, string.Empty);
					}
					else if(groupChallengeGameID != 0) {
						LoginUser(PlayerPrefs.GetString("_username"), PlayerPrefs.GetString("_password"), PlayerPrefs.GetString("_isMember") == "true", groupChallengeGameID, string.Empty);
					}
					else {
						LoginUser(PlayerPrefs.GetString("_username"), PlayerPrefs.GetString("_password"), PlayerPrefs.GetString("_isMember") == "true", 0, string.Empty);
					}
				}
			}
			else if(plGameState == PLGameState.USER_LOGIN || plGameState == PLGameState.VIP_LOGIN) {
				// For login states, the hooks run and then the login screen opens, which hides the
				// menu.
				if(plGameState == PLGameState.USER_LOGIN) {
					beforeUserLoginDelegate();
					userLoginDelegate();
				}
				else if(plGameState == PLGameState.VIP_LOGIN) {
					beforeVIPLoginDelegate();
					vipLoginDelegate();
				}
				
				ShowScreen("Login Screen");
			}
			else {
				ShowScreen("Login Screen");
			}
		}
	}
	
	/// <summary>
	/// Shows the search friend screen.
	/// </summary>
	/// <param name='parentScreenName'>
	/// Parent screen name.
	/// </param>
	public void ShowSearchFriendScreen(string parentScreenName) {
		// Clears the search results and their flag so an earlier search is not shown, then opens
		// the search screen through ShowScreen.
		CloseLoadingScreen();
		backdropGO.SetActive(true);
		errorScreenGO.SetActive(true);
		loadingScreenGO.SetActive(true);
		plCameraGO.SetActive(true);
		menuGO.SetActive(true);
		openMenuButtonGO.SetActive(true);
		HideActiveScreens();
		searchFriendsPlayers = new List<PLPlayerDataObject.PLPlayerData>();
		isSearchFriendsPlayers = false;
		ShowScreen("Search Friends Screen");
	}

	/// <summary>
	/// Shows the versus screen.
	/// </summary>
	/// <param name='gameData'>
	/// Game data.
	/// </param>
	/// <param name='historyData'>
	/// History data.
	/// </param>
	/// <param name='playerData'>
	/// Player data.
	/// </param>
	/// <param name='challengeGame'>
	/// Challenge game.
	/// </param>
	/// <param name='challengeGamePlayer'>
	/// Challenge game player.
	/// </param>
	public void ShowVersusScreen(PLGameDataObject.PLGameData gameData, PLHistoryDataObject.PLHistoryData historyData, PLPlayerDataObject.PLPlayerData playerData, PLChallengeGameDataObject.PLChallengeGameData challengeGame, PLChallengeGameDataObject.PLChallengeGameData.Player challengeGamePlayer, string gameType) {
		// Hands the versus screen its data before ShowScreen activates it; arguments not needed
		// are passed as null. LoginUserRequest calls this with gameType "WinLose" for a PVP result
		// and "WinLoseChallenge" for a group challenge result.
		CloseLoadingScreen();
		backdropGO.SetActive(true);
		errorScreenGO.SetActive(true);
		loadingScreenGO.SetActive(true);
		plCameraGO.SetActive(true);
		menuGO.SetActive(true);
		openMenuButtonGO.SetActive(true);
		HideActiveScreens();
		// The fields are set while the screen is still inactive, so they are in place when it
		// becomes active.
		versusScreenGO.GetComponent<VSScreen>().game = gameData;
		versusScreenGO.GetComponent<VSScreen>().history = historyData;
		versusScreenGO.GetComponent<VSScreen>().player = playerData;
		versusScreenGO.GetComponent<VSScreen>().challengeGame = challengeGame;
		versusScreenGO.GetComponent<VSScreen>().challengeGamePlayer = challengeGamePlayer;
		versusScreenGO.GetComponent<VSScreen>().gameType = gameType;
		Debug.Log("Showing versus screen for gameType: " + gameType);
		ShowScreen("Versus Screen");
	}
	
	/// <summary>
	/// Shows the group challenge screen2.
	/// </summary>
	/// <param name='challengeGame'>
	/// Challenge game.
	/// </param>
	public void ShowGroupChallengeScreen2(PLChallengeGameDataObject.PLChallengeGameData challengeGame) {
		CloseLoadingScreen();
		backdropGO.SetActive(true);
		errorScreenGO.SetActive(true);
		loadingScreenGO.SetActive(true);
		plCameraGO.SetActive(true);
		menuGO.SetActive(true);
		openMenuButtonGO.SetActive(true);
		HideActiveScreens();
		// The chosen game is set first; ShowScreen then marks the group challenge list ready
		// without fetching it.
		groupChallengeScreen2GO.GetComponent<GCScreen2>().challengeGame = challengeGame;
		ShowScreen("Group Challenge Screen 2");
	}
	
	/// <summary>
	/// Shows the screen.
	/// </summary>
	/// <param name='screenName'>
	/// Screen name.
	/// </param>
	public void ShowScreen(string screenName) {
		// Switches back on anything the loading or error overlay had switched off, and empties
		// that record, before the new screen is chosen.
		CloseLoadingScreen();
		// The overlays switched on here are also in activeScreensGO, so HideActiveScreens below
		// turns them off again. The backdrop, PL camera, menu and menu button stay on unless a
		// branch changes them.
		backdropGO.SetActive(true);
		errorScreenGO.SetActive(true);
		loadingScreenGO.SetActive(true);
		plCameraGO.SetActive(true);
		menuGO.SetActive(true);
		openMenuButtonGO.SetActive(true);
		HideActiveScreens();
		// The banner ad is shown with every screen.
		AdmobAd.Instance().ShowBannerAd();
		
		// Screens that list server data start their request here and are shown at once. The
		// request coroutines fill the list and set its flag later.
		if(screenName == "Friends Screen") {
			RetrieveFriends(frOrder, frAsc);
			friendsScreenGO.SetActive(true);
		}
		else if(screenName == "Group Challenge Screen 1") {
			RetrieveNewGroupChallenge();
			groupChallengeScreen1GO.SetActive(true);
		}
		else if(screenName == "Group Challenge Screen 2") {
			// No request is made for this screen; it relies on challengeGame set by
			// ShowGroupChallengeScreen2.
			isGroupChallengeGames = true;
			groupChallengeScreen2GO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "History Screen") {
			// History always opens with ORDER_BY_POS and asc false, and this also overwrites
			// hsOrder and hsAsc.
			RetrieveHistoryGames("ORDER_BY_POS", false);
			historyScreenGO.SetActive(true);
		}
		else if(screenName == "Home Screen") {
			homeScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Incoming Screen") {
			RetrieveIncomingGames(inOrder, inAsc);
			incomingScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Leaderboard Screen") {
			leaderboardScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Login Screen") {
			// Login and sign-up screens hide the menu and its open button.
			loginScreenGO.SetActive(true);
			menuGO.SetActive(false);
			openMenuButtonGO.SetActive(false);
		}
		else if(screenName == "Practice Screen") {
			practiceScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
			
		}
		else if(screenName == "Search Friends Screen") {
			// The search screen's parent is always set to the Friends screen.
			searchFriendsScreenGO.GetComponent<SFScreen>().parentScreenName = "Friends Screen";
			searchFriendsScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Settings Screen") {
			settingsScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Sign Up Screen 1") {
			signUpScreen1GO.SetActive(true);
			menuGO.SetActive(false);
			openMenuButtonGO.SetActive(false);
		}
		else if(screenName == "Sign Up Screen 2") {
			signUpScreen2GO.SetActive(true);
			menuGO.SetActive(false);
			openMenuButtonGO.SetActive(false);
		}
		else if(screenName == "Stock Screen") {
			RetrieveStock();
			stockScreenGO.SetActive(true);
		}
		else if(screenName == "Tournament Screen") {
			// Fetches the leagues first; RetrieveLeaguesRequest then chains the tournament and
			// leaderboard requests for the first league.
			RetrieveLeagues();
			tournamentScreenGO.SetActive(true);
			menuGO.SetActive(true);
			openMenuButtonGO.SetActive(true);
		}
		else if(screenName == "Versus Screen") {
			versusScreenGO.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides the screens in activeScreensGO only; objects outside that list keep their state.
	/// </summary>
	private void HideActiveScreens() {
		// Null entries, such as a tag not found in Awake or a destroyed object, are skipped.
		for(int i = 0; i < activeScreensGO.Count; i++) {
			if(activeScreensGO[i] != null) {
				activeScreensGO[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Hides the PL UI and marks it inactive; unlike HideActiveScreens, it covers only direct
	/// children of the manager.
	/// </summary>
	private void CloseBraneVio() {
		for(int i = 0; i < plScreensGO.Count; i++) {
			plScreensGO[i].SetActive(false);
		}
		
		plState = PLState.INACTIVE;
		// Hiding the banner here pairs with ShowScreen showing it.
		AdmobAd.Instance().HideBannerAd();
	}
	
	/// <summary>
	/// Opens the branevio.
	/// </summary>
	/// <param name='gameState'>
	/// Game state.
	/// </param>
	public void OpenBraneVio(PLGameState gameState) {
		// Order of steps: before hook, state changes, core hook, screen choice, after hook.
		beforeOpenBraneVioDelegate();
		
		// Show banner ad if game state is not guest
		if(gameState != PLGameState.GUEST){
			// Guests get no banner when the UI opens; ShowScreen still shows it if a screen opens
			// later.
			AdmobAd.Instance().ShowBannerAd();
		}

		
		// Only login and game-over opens count as active. GUEST and MAIN_MENU leave plState
		// INACTIVE.
		if(gameState == PLGameState.USER_LOGIN || gameState == PLGameState.VIP_LOGIN || gameState == PLGameState.GAME_OVER) {
			plState = PLState.ACTIVE;
		}
		else {
			plState = PLState.INACTIVE;
		}
		
		// Restores normal time in case the game had paused it, so coroutine waits such as
		// WaitForSeconds can progress.
		Time.timeScale = 1;
		// Resets the single and PVP score flags; isGroupChallengeScoreSuccessful keeps its value.
		isSingleScoreSuccessful = false;
		isPVPScoreSuccessful = false;
		plGameState = gameState;
		openBraneVioDelegate();
		// With an empty name, the screen is chosen from the plGameState set just above.
		ShowGameHomeScreen(string.Empty);
		afterOpenBraneVioDelegate();
	}
	
	/// <summary>
	/// Opens the branevio.
	/// </summary>
	/// <param name='screen'>
	/// Screen.
	/// </param>
	public void OpenBraneVio(string screen) {
		beforeOpenBraneVioDelegate();
		// Opening by screen name always counts as active and keeps the current plGameState.
		plState = PLState.ACTIVE;
		Time.timeScale = 1;
		isSingleScoreSuccessful = false;
		isPVPScoreSuccessful = false;
		openBraneVioDelegate();
		ShowGameHomeScreen(screen);
		afterOpenBraneVioDelegate();
	}
	
	/// <summary>
	/// Starts the main menu. set plGameMode to NO_MODE and close branevio
	/// </summary>
	public void StartMainMenu() {
		beforeShowMainMenuDelegate();
		// Clearing the mode stops played-time reporting in Update and makes SubmitScore send
		// nothing.
		plGameMode = PLGameMode.NO_MODE;
		CloseBraneVio();
		showMainMenuDelegate();
		afterShowMainMenuDelegate();
	}
	
	/// <summary>
	/// Starts the guest game. change plGameMode to GUEST_MODE
	/// </summary>
	public void StartGuestGame() {
		beforeStartGuestGameDelegate();
		// Guest mode is not one of the modes Update and SubmitScore act on, so guest games neither
		// report time nor submit scores.
		plGameMode = PLGameMode.GUEST_MODE;
		startGuestGameDelegate();
		afterStartGuestGameDelegate();
	}
	
	#region Start Single Game Process
	
	/// <summary>
	/// Starts the single game. Send request to server and receive its response on branevio single game
	/// </summary>
	public void StartSingleGame() {
		beforeStartSingleGameDelegate();
		// string.Format has no placeholders here and simply returns the joined text; the other
		// request methods use the same pattern.
		string url = string.Format(braneVioAPI + "/api/game/single/play");
		
		// The credentials come from PlayerPrefs through GetAuthPostParam, so a login must have
		// stored them first.
		WWWForm postParam = this.GetAuthPostParam();
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(StartSingleGameRequest(www));
	}
	
	/// <summary>
	/// Shows the loading overlay while the request runs. On failure, DisplayErrorScreen hides it
	/// when it shows the error.
	/// </summary>
	IEnumerator  StartSingleGameRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			
			IDictionary gameDetails = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			// The id goes through int.Parse, so it must fit in 32 bits even though the field is a
			// long.
			singleGameID = int.Parse(gameDetails["id"].ToString());
			Debug.Log("Starting single game id: " + singleGameID);
			// Setting the mode before closing the UI starts the played-time count in Update and
			// routes a later SubmitScore to the single-score endpoint.
			plGameMode = PLGameMode.SINGLE_MODE;
			updateTime = 0;
			CloseLoadingScreen();
			CloseBraneVio();
			
			startSingleGameDelegate();
			afterStartSingleGameDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			// Server-side failures carry their message in an ERROR response header; without one, a
			// generic connection message is used. With checkCurrentUser true, nothing is shown
			// when no user is stored.
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	#endregion
	
	
	#region Start PVP Game Process
	
	/// <summary>
	/// Starts the PVPG game.
	/// </summary>
	public void StartPVPGame(int gems, long playerID, long gameID, string pvpType) {
		Debug.Log("playerID: " + playerID.ToString() + " own id: " + CurrentUser().id);
		// Challenging your own id stops here with an error; no hook fires and no request is sent.
		if(playerID == CurrentUser().id) {
			DisplayErrorScreen("You can not challenge yourself", true);
		}
		else {
			beforeStartPVPGameDelegate();
			string url = string.Empty;

			WWWForm postParam = this.GetAuthPostParam();
			
			// Zeroing the group challenge id makes the re-login after the game use pvpGameID.
			groupChallengeGameID = 0;
			pvpGameID = gameID;
			// Challenges from the tournament, history, group challenge, leaderboard, friends and
			// search-friends lists create a new game against playerID with a gem stake. Incoming
			// instead accepts the existing game by gameID and sends neither gems nor player.
			if(pvpType == "Tournament" || pvpType == "History" || pvpType == "GroupChallengePlayer") {
				url = string.Format(braneVioAPI + "/api/game/pvp/play");
				postParam = this.GetAuthPostParam();
				postParam.AddField("gems", gems);
				postParam.AddField("player", playerID.ToString());
			}
			else if(pvpType == "Incoming") {
				url = string.Format(braneVioAPI + "/api/game/pvp/accept");
				postParam = this.GetAuthPostParam();
				postParam.AddField("game", gameID.ToString());
			}
			else if(pvpType == "Leaderboard" || pvpType == "Friends" || pvpType == "SearchFriends") {
				url = string.Format(braneVioAPI + "/api/game/pvp/play");
				postParam = this.GetAuthPostParam();
				postParam.AddField("gems", gems);
				postParam.AddField("player", playerID.ToString());
			}
			
			Debug.Log("Sending request for url: " + url);
			WWW www = new WWW(url, postParam);
			StartCoroutine(StartPVPGameRequest(www));
		}
	}
	
	IEnumerator  StartPVPGameRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			
			IDictionary gameDetails = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			plGameMode = PLGameMode.PVP_MODE;
			// The server id replaces pvpGameID only when present; otherwise the gameID stored by
			// StartPVPGame stays.
			if(gameDetails.Contains("id")) {
				pvpGameID = long.Parse(gameDetails["id"].ToString());
			}
			
			CloseLoadingScreen();
			CloseBraneVio();
			
			startPVPGameDelegate();
			// Here updateTime is reset after the core hook, whereas the single-game path resets it
			// before.
			updateTime = 0;
			
			afterStartPVPGameDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Posts only the game id. On success the incoming list is fetched again and the Incoming
	/// screen is shown.
	/// </summary>
	public void RejectPVPGame(long gameID) {
		string url = string.Empty;

		WWWForm postParam = this.GetAuthPostParam();

		url = string.Format(braneVioAPI + "/api/game/pvp/reject");
		postParam = this.GetAuthPostParam();
		postParam.AddField("game", gameID.ToString());
		
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(RejectPVPGameRequest(www));
	}
	
	IEnumerator RejectPVPGameRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Clearing the list and its flag first keeps the rejected game off the screen until
			// the fresh list arrives.
			isIncomingGames = false;
			incomingGames = null;
			RetrieveIncomingGames(inOrder, inAsc);
			ShowScreen("Incoming Screen");

			CloseLoadingScreen();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	#endregion
	
	
	#region Start Group Challenge Game Process
	
	public void StartGroupChallengeGame(long gameID) {
		beforeStartGroupChallengeDelegate();
		string url = string.Empty;
		WWWForm postParam = this.GetAuthPostParam();
		
		// Zeroing pvpGameID makes the re-login after the game fall back to groupChallengeGameID.
		pvpGameID = 0;
		groupChallengeGameID = gameID;
		
		url = string.Format(braneVioAPI + "/api/game/tournament/play");
		postParam.AddField("game", gameID.ToString());
		
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(StartGroupTournamentGameRequest(www));
	}
	
	IEnumerator  StartGroupTournamentGameRequest(WWW www){
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// The response body is not read; the mode starts as soon as the request comes back
			// without an error.
			plGameMode = PLGameMode.GROUP_CHALLENGE_MODE;

			CloseLoadingScreen();
			CloseBraneVio();
			
			startGroupChallengeDelegate();
			updateTime = 0;
			
			afterStartGroupChallengeDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	#endregion
	
	
	#region Update Played Time Process
	
	/// <summary>
	/// Called from Update once per interval. The interval is added to updateTime before the request
	/// is sent, so the counter rises even if the post fails.
	/// </summary>
	public void UpdatePlayedTime() {
		// The cast truncates, so an interval of 10.7 adds 10 here while the posted time field
		// carries the full float text.
		updateTime += (int)updateInterval;
		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("time", updateInterval.ToString());
		string url = string.Format(braneVioAPI + "/api/user/play");

		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(UpdatePlayedTimeRequest(www));
	}
	
	IEnumerator UpdatePlayedTimeRequest(WWW www) {
		// Failures are only logged: no overlay and no retry.
		yield return www;
		
		if(www.error == null) {
			Debug.Log("Playtime updated to " + updateTime);
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	#endregion
	
	
	#region Login, Logout, and Register Process
	
	/// <summary>
	/// Logins the user.
	/// </summary>
	/// <param name='username'>
	/// Username.
	/// </param>
	/// <param name='password'>
	/// Password.
	/// </param>
	/// <param name='isMember'>
	/// Is this user VIP member?.
	/// </param>
	/// <param name='gameID'>
	/// Game I.
	/// </param>
	/// <param name='screen'>
	/// Screen.
	/// </param>
	public void LoginUser(string username, string password, bool isMember, long gameID, string screen) {
		// Members log in to the world with "-M" appended, matching what GetAuthURLParam and
		// GetAuthPostParam later build from the stored _isMember.
		string world = gameWorld;
		if(isMember) {
			world = gameWorld + "-M";
		}
		
		// Every value is URL-escaped except gameID, which is a number. isMember is sent as "True"
		// or "False" from bool.ToString.
		string url = string.Format(braneVioAPI + "/api/auth/login?username={0}&password={1}&version={2}&platform={3}&isMember={4}&world={5}&game={6}", WWW.EscapeURL(username), WWW.EscapeURL(password), WWW.EscapeURL(plVersion), WWW.EscapeURL(Application.platform.ToString()), WWW.EscapeURL(isMember.ToString()) ,WWW.EscapeURL(world), gameID.ToString());
		// Only the part before '?' is logged, so the credentials in the query stay out of the log.
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		// The plain credentials travel with the coroutine and are stored only after a successful
		// response.
		StartCoroutine(LoginUserRequest(www, screen, username, password, isMember));
	}
	
	IEnumerator  LoginUserRequest(WWW www, string screen, string username, string password, bool isMember){
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.isDone && www.error == null) {
			IDictionary dataJSON = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			Debug.Log("WWW Ok!: " + www.text);
			Debug.Log("Logged in with player ID: " + dataJSON["id"]);
			// The raw response is stored as the current user. CurrentUser is called only after
			// this write, and the values it returns are copied into the separate time keys.
			PlayerPrefs.SetString("currentUser", www.text);

			PLPlayerDataObject.PLPlayerData currentUser = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();
			PlayerPrefs.SetInt("remainingHours", currentUser.remainingHours);
			PlayerPrefs.SetInt("remainingMinutes", currentUser.remainingMinutes);
			PlayerPrefs.SetInt("playedTime", currentUser.playedTime);
			PlayerPrefs.SetInt("remainingPlayedTime", currentUser.remainingPlayedTime);
			
			// The stored credentials are what GetAuthURLParam, GetAuthPostParam and
			// ShowGameHomeScreen reuse for later requests and re-logins.
			StoreAuthDetails(username, password, isMember);
			// A successful login ends any game mode and clears all three game ids.
			plGameMode = PLGameMode.NO_MODE;
			singleGameID = 0;
			pvpGameID = 0;
			groupChallengeGameID = 0;
			
			Debug.Log("Login successful");
			afterLoginDelegate();
			
			// Waits a short moment, at least one frame, before closing the loading overlay and
			// choosing a screen.
			yield return new WaitForSeconds(0.01f);
			CloseLoadingScreen();
			
			// Screen choice after login: a named screen wins; otherwise a game-over login shows
			// the result; a plain login shows the home screen and runs the user or VIP login hook.
			if(screen != string.Empty) {
				Debug.Log("showing screen " + screen);
				ShowScreen(screen);
			}
			else if(plGameState == PLGameState.GAME_OVER) {
				// Game over is replaced by the login state that matches membership, so the state
				// no longer reads GAME_OVER.
				if(!isMember) {
					plGameState = PLGameState.USER_LOGIN;
				}
				else {
					plGameState = PLGameState.VIP_LOGIN;
				}
				
				// A "pvp" object in the response is parsed as the finished game and shown as
				// "WinLose". Otherwise a "tournament" key shows the challenge result, parsed from
				// the whole response, as "WinLoseChallenge".
				if(dataJSON.Contains("pvp")) {
					pvpResult = PLGameDataObject.PLGameDataHelper.ParseGameData((IDictionary)dataJSON["pvp"]);
					ShowVersusScreen(pvpResult, null, null, null, null, "WinLose");
				}
				else if(dataJSON.Contains("tournament")) {
					PLHistoryDataObject.PLHistoryData challengeHistory = PLHistoryDataObject.PLHistoryDataHelper.ParseHistoryData(dataJSON);
					
					ShowVersusScreen(null, challengeHistory, null, null, null, "WinLoseChallenge");
				}
				else {
					ShowScreen("Home Screen");
				}
				
				afterGameOverDelegate();
			}
			else {
				ShowScreen("Home Screen");
				
				if(!isMember) {
					afterUserLoginDelegate();
				}
				else {
					afterVIPLoginDelegate();
				}
			}
		}
		else {
			// A failed login turns remember-me off, so the next Awake clears the stored session.
			PlayerPrefs.SetString("isRememberMe", "false");
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				// The update dialog is chosen from the third space-separated word. For example,
				// "Client version outdated. Please update" splits into "Client", "version",
				// "outdated." and so on, and matches; any other text goes to the error overlay.
				string[] errorWords = www.responseHeaders["ERROR"].ToString().Split(' ');
				
				if(errorWords.Length > 2 && errorWords[2].Equals("outdated.")) {
					DialogMessage("Update", "v" + plVersion + " is outdated. Please download the latest version", "Ok", string.Empty);
				}
				else{	
					// checkCurrentUser is false here, so login errors are shown even when no user
					// is stored.
					DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), false);
				}
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", false);
			}
		}
	}
	
	/// <summary>
	/// Dialogs the message.
	/// </summary>
	/// <param name='title'>
	/// Title.
	/// </param>
	/// <param name='message'>
	/// Message.
	/// </param>
	/// <param name='positiveButton'>
	/// Positive button.
	/// </param>
	/// <param name='negativeButton'>
	/// Negative button.
	/// </param>
	void DialogMessage(string title, string message, string positiveButton, string negativeButton) {
		// Shows a native Android alert through EtceteraAndroid with the title, message and
		// positive button label.
		EtceteraAndroid.showAlert(title, message, positiveButton); 
		// Removing the handler before adding it keeps exactly one subscription, so repeated
		// dialogs do not open the store several times per click.
		EtceteraAndroidManager.alertButtonClickedEvent -= RedirectAppStore;
		EtceteraAndroidManager.alertButtonClickedEvent += RedirectAppStore;
	}
	
	void RedirectAppStore(string button) {
		// Any alert button click, whatever its label, opens the Android store page for
		// bundleIdentifier.
		Application.OpenURL("market://details?id=" + bundleIdentifier);
	}
	
	/// <summary>
	/// Closes the PL.
	/// </summary>
	public void ClosePL() {
		// Setting MAIN_MENU first means a later ShowGameHomeScreen with no screen name closes the
		// UI.
		plGameState = PLGameState.MAIN_MENU;
		plState = PLState.INACTIVE;
		StartMainMenu();
	}
	
	public void Logout() {
		// Both logout hooks fire before the request, so they run even if the server call fails.
		beforeLogoutDelegate();
		logoutDelegate();
		
		// The "?" ends the path; GetAuthURLParam supplies the whole query.
		string url = string.Format(braneVioAPI + "/api/auth/logout?");
		url += GetAuthURLParam();
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(LogoutRequest(www));
	}
	
	IEnumerator LogoutRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Local state is cleared only after the server confirms. On failure, the session and
			// credentials stay.
			ClearGameVariables();
			RemoveAuthDetails();
			CloseLoadingScreen();
			StartMainMenu();
			
			afterLogoutDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), false);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", false);
			}
		}
	}
	
	/// <summary>
	/// Wipes the same session keys as Awake does without remember-me, resets the cached lists and
	/// sort defaults, and zeroes the game ids. The underscore credentials are left for
	/// RemoveAuthDetails.
	/// </summary>
	public void ClearGameVariables() {
		if (PlayerPrefs.HasKey("currentUser")) {
			PlayerPrefs.DeleteKey("currentUser");
		}
		if (PlayerPrefs.HasKey("username")) {
			PlayerPrefs.DeleteKey("username");
		}
		if (PlayerPrefs.HasKey("password")) {
			PlayerPrefs.DeleteKey("password");
		}
		if(PlayerPrefs.HasKey("isRememberMe")) {
			PlayerPrefs.DeleteKey("isRememberMe");
		}
		if(PlayerPrefs.HasKey("remainingHours")) {
			PlayerPrefs.DeleteKey("remainingHours");
		}
		if(PlayerPrefs.HasKey("remainingMinutes")) {
			PlayerPrefs.DeleteKey("remainingMinutes");
		}
		if(PlayerPrefs.HasKey("playedTime")) {
			PlayerPrefs.DeleteKey("playedTime");
		}
		if(PlayerPrefs.HasKey("remainingPlayedTime")) {
			PlayerPrefs.DeleteKey("remainingPlayedTime");
		}
		if(PlayerPrefs.HasKey("tournamentRanking")) {
			PlayerPrefs.DeleteKey("tournamentRanking");
		}
		if(PlayerPrefs.HasKey("PLGameState")) {
			PlayerPrefs.DeleteKey("PLGameState");
		}
		
		plGameMode = PLGameMode.NO_MODE;
		singleGameID = 0;
		isSingleScoreSuccessful = false;
		pvpGameID = 0;
		isPVPScoreSuccessful = false;
		groupChallengeGameID = 0;
		isGroupChallengeScoreSuccessful = false;
		// Lists become new empty instances rather than null, so code reading them after logout
		// sees a Count of 0.
		incomingGames = new List<PLGameDataObject.PLGameData>();
		isIncomingGames = false;
		
		inOrder = "ORDER_BY_NAME";
		inAsc = false;
		tournamentGames = new List<PLGameDataObject.PLGameData>();
		isTournamentGames = false;
		trLeague = 1;
		trRanking = "beginner";
		trOrder = "ORDER_BY_POS";
		trAsc = false;
		trLeagueName = "LEAGUE";
		leagues = new List<PLLeagueDataObject.PLLeagueData>();
		isLeagues = false;
		pvpResult = new PLGameDataObject.PLGameData();
		gemsStock = new List<PLGemsDataObject.PLGemsData>();
		isGemsStock = false;
		historyGames = new List<PLHistoryDataObject.PLHistoryData>();
		isHistoryGames = false;
		hsOrder = "ORDER_BY_DATE";
		hsAsc = false;
		leaderboardPlayers = new List<PLPlayerDataObject.PLPlayerData>();
		isLeaderboardPlayers = false;
		lbLeague = 1;
		lbType = "DAILY";
		lbOrder = "ORDER_BY_POS";
		lbAsc = false;
		lbLeagueName = "LEAGUE";
		friendsPlayers = new List<PLPlayerDataObject.PLPlayerData>();
		isFriendsPlayers = false;
		isAddDeleteFriend = false;
		frOrder = "ORDER_BY_NAME";
		frAsc = false;
		searchFriendsPlayers = new List<PLPlayerDataObject.PLPlayerData>();
		isSearchFriendsPlayers = false;
		groupChallengeGames = new List<PLChallengeGameDataObject.PLChallengeGameData>();
		isGroupChallengeGames = false;
		selectedGroupChallengeGame = new PLChallengeGameDataObject.PLChallengeGameData();
	}
	
	#endregion
	
	public void UpdateCurrentUser() {
		// The query starts with the current user's id, so a user must be stored. The auth query
		// follows after "&".
		string url = string.Format(braneVioAPI + "/api/user/find?id={0}", (CurrentUser().id));
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(UpdateCurrentUserRequest(www));
	}
	
	IEnumerator  UpdateCurrentUserRequest(WWW www){
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Only the stored user JSON is refreshed; the separate time keys written at login are
			// left as they were.
			PlayerPrefs.SetString("currentUser", www.text);
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			DisplayErrorScreen(www.error, true);
		}
	}
	
	#region Register
	
	/// <summary>
	/// Sends email, password and name as form fields without the auth fields, since no credentials
	/// are stored yet.
	/// </summary>
	public void RegisterUser(string email, string password, string name) {
		string url = string.Format(braneVioAPI + "/api/user/register");
		WWWForm postParam = new WWWForm();
		postParam.AddField("email", email);
		postParam.AddField("password", password);
		postParam.AddField("name", name);
		Debug.Log(WWW.EscapeURL(email) + WWW.EscapeURL(name));
		Debug.Log("Sending request for url: " + url);
		
		WWW www = new WWW(url, postParam);
		StartCoroutine(RegisterUserRequest(www, name, password));
	}
	
	IEnumerator  RegisterUserRequest(WWW www, string name, string password){
		DisplayLoadingScreen();
		
		yield return www;
		
		if(www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
			CloseLoadingScreen();
			PlayerPrefs.SetString("isRememberMe", "true");
			// On success it chains into a normal login with name as the username and remember-me
			// on, so the new account stays signed in across restarts.
			LoginUser(name, password, false, 0, string.Empty);
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), false);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", false);
			}
		}
	}
	
	#endregion
	
	
	/// <summary>
	/// Currents the user.
	/// </summary>
	/// <returns>
	/// The user.
	/// </returns>
	public PLPlayerDataObject.PLPlayerData CurrentUser() {
		// Wraps PLPlayerDataHelper.CurrentUser so callers can reach it through the manager.
		return PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();
	}
	
	// ============= STOCKS SECTION ============
	/// <summary>
	/// Retrieves the stock.
	/// </summary>
	public void RetrieveStock() {
		string url = string.Format(braneVioAPI + "/api/user/stock?");
		url += GetAuthURLParam();
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveStockRequest(www));
	}
	
	IEnumerator RetrieveStockRequest(WWW www) {
		DisplayLoadingScreen();

		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Waits half a second with the loading overlay still up before applying the results.
			yield return new WaitForSeconds(0.5f);
			CloseLoadingScreen();
			
			IDictionary dataJSON = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			
			// gemsStock is replaced only when the response has "gems", but the ready flag is set
			// either way.
			if (dataJSON.Contains("gems")) {
				gemsStock = PLGemsDataObject.PLGemsDataHelper.ParseGemsDataArray((IList)dataJSON["gems"]);
			}
			
			isGemsStock = true;
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	// ==========================================
	
	
	// =========== Incoming/Outgoing Section ===========
	
	/// <summary>
	/// Retrieves the incoming games.
	/// </summary>
	/// <param name='order'>
	/// Order.
	/// </param>
	/// <param name='asc'>
	/// Asc.
	/// </param>
	public void RetrieveIncomingGames(string order, bool asc) {
		inOrder = order;
		inAsc = asc;
		// Only the first page of 50 is requested.
		int page = 1;
		int length = 50;
		
		// asc is sent as bool.ToString(), that is "True" or "False".
		string url = string.Format(braneVioAPI + "/api/game/pvp/incoming?order={0}&asc={1}&page={2}&length={3}", inOrder, inAsc.ToString(), page.ToString(), length.ToString());
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveIncomingGamesRequest(www));
	}
	
	/// <summary>
	/// No loading overlay is shown for this list. The response is an object holding a "games"
	/// array.
	/// </summary>
	IEnumerator RetrieveIncomingGamesRequest(WWW www) {
		yield return www;

		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);

			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			incomingGames = PLGameDataObject.PLGameDataHelper.ParseGameDataArray((IList)output["games"]);
			Debug.Log(incomingGames.Count);
			isIncomingGames = true;
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	// ===========================================
	
	
	// =========== TOURNAMENT SECTION ===========
	
	/// <summary>
	/// Retrieves the tournament games.
	/// </summary>
	/// <param name='league'>
	/// League.
	/// </param>
	/// <param name='ranking'>
	/// Ranking.
	/// </param>
	/// <param name='order'>
	/// Order.
	/// </param>
	/// <param name='asc'>
	/// Asc.
	/// </param>
	public void RetrieveTournamentGames(long league, string ranking, string order, bool asc) {
		trLeague = league;
		trRanking = ranking;
		trOrder = order;
		trAsc = asc;
		int fromLevel = 0;
		int toLevel = 0;
		// Ranking names map to level ranges; for example, "advanced" sends fromLevel 20 and
		// toLevel 39, and "legend" sends 100 and 100. A name not listed, including one with
		// different capitalisation, leaves both at 0.
		if(trRanking == "beginner") {
			fromLevel = 1;
			toLevel = 9;
		}
		else if(trRanking == "intermediate") {
			fromLevel = 10;
			toLevel = 19;
		}
		else if(trRanking == "advanced") {
			fromLevel = 20;
			toLevel = 39;
		}
		else if(trRanking == "professional") {
			fromLevel = 40;
			toLevel = 59;
		}
		else if(trRanking == "world class") {
			fromLevel = 60;
			toLevel = 79;
		}
		else if(trRanking == "superstar") {
			fromLevel = 80;
			toLevel = 99;
		}
		else if(trRanking == "legend") {
			fromLevel = 100;
			toLevel = 100;
		}
		
		int page = 1;
		int length = 50;
		
		string url = string.Format(braneVioAPI + "/api/game/pvp/findLeague?order={0}&asc={1}&page={2}&length={3}&league={4}&fromLevel={5}&toLevel={6}", trOrder, trAsc, page.ToString(), length.ToString(), trLeague.ToString(), fromLevel.ToString(), toLevel.ToString());
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveTournamentGamesRequest(www));
	}
	
	IEnumerator RetrieveTournamentGamesRequest(WWW www) {
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Unlike the incoming list, this endpoint returns a bare JSON array.
			IList output = (IList)MiniJSON.Json.Deserialize(www.text);
			tournamentGames = PLGameDataObject.PLGameDataHelper.ParseGameDataArray(output);
			isTournamentGames = true;			
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	// ==========================================
	
	
	// ================= HISTORY SECTION ========
	
	/// <summary>
	/// Retrieves the history games.
	/// </summary>
	/// <param name='order'>
	/// Order.
	/// </param>
	/// <param name='asc'>
	/// Asc.
	/// </param>
	public void RetrieveHistoryGames(string order, bool asc) {
		hsOrder = order;
		hsAsc = asc;
		int page = 1;
		int length = 50;
		
		string url = string.Format(braneVioAPI + "/api/user/history?order={0}&asc={1}&page={2}&length={3}", hsOrder, hsAsc, page.ToString(), length.ToString());
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveHistoryGamesRequest(www));
	}
	
	IEnumerator RetrieveHistoryGamesRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;

		if (www.error == null) {
			yield return new WaitForSeconds(0.5f);
			CloseLoadingScreen();
			
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			// History arrives as a "histories" array inside an object.
			historyGames = PLHistoryDataObject.PLHistoryDataHelper.ParseHistoryDataArray((IList)output["histories"]);
			isHistoryGames = true;
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	// ==========================================
	
	
	// ================= LEADERBOARD SECTION ====
	
	/// <summary>
	/// Retrieves the leagues.
	/// </summary>
	public void RetrieveLeagues() {
		// The URL ends in "?&", because the "&" is added before the auth query even though no
		// parameter comes before it.
		string url = string.Format(braneVioAPI + "/api/game/pvp/allLeague?");
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveLeaguesRequest(www));
	}
	
	IEnumerator RetrieveLeaguesRequest(WWW www) {
		yield return www;

		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			leagues = PLLeagueDataObject.PLLeagueDataHelper.ParseLeagueDataArray((IList)output["leagues"]);
			// The first league becomes the selection for both tournament and leaderboard, so the
			// response needs at least one league. Earlier choices in trLeague and lbLeague are
			// replaced each time the tournament screen opens.
			trLeague = leagues[0].id;
			trLeagueName = leagues[0].name;
			lbLeague = leagues[0].id;
			lbLeagueName = leagues[0].name;
			isLeagues = true;
			
			// Chains both list requests with the new league and the stored ranking, type and sort
			// settings.
			RetrieveTournamentGames(trLeague, trRanking, trOrder, trAsc);
			RetrieveLeaderboard(lbLeague, lbType, lbOrder, lbAsc);
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Retrieves the leaderboard.
	/// </summary>
	/// <param name='league'>
	/// League.
	/// </param>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='order'>
	/// Order.
	/// </param>
	/// <param name='asc'>
	/// Asc.
	/// </param>
	public void RetrieveLeaderboard(long league, string type, string order, bool asc) {
		lbLeague = league;
		lbType = type;
		lbOrder = order;
		lbAsc = asc;
		int page = 1;
		int length = 50;
		
		string url = string.Format(braneVioAPI + "/api/game/leaderboard/find?order={0}&asc={1}&page={2}&length={3}&league={4}&type={5}", lbOrder, lbAsc, page.ToString(), length.ToString(), lbLeague.ToString(), lbType);
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveLeaderboardRequest(www));
	}

	IEnumerator RetrieveLeaderboardRequest(WWW www) {
		yield return www;

		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// The leaderboard response is a bare array of players.
			IList output = (IList)MiniJSON.Json.Deserialize(www.text);
			leaderboardPlayers = PLPlayerDataObject.PLPlayerDataHelper.ParsePlayerDataArray(output);
			isLeaderboardPlayers = true;
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	// ==========================================
	
	// ============ AUTH DETAILS =================
	
	/// <summary>
	/// Stores the auth details.
	/// </summary>
	/// <param name='username'>
	/// Username.
	/// </param>
	/// <param name='password'>
	/// Password.
	/// </param>
	/// <param name='isMember'>
	/// Is member.
	/// </param>
	public void StoreAuthDetails(string username, string password, bool isMember) {
		// Stored as plain PlayerPrefs strings, with membership as "true" or "false", which is the
		// form the helpers and ShowGameHomeScreen compare against.
		PlayerPrefs.SetString("_username", username);
		PlayerPrefs.SetString("_password", password);
		PlayerPrefs.SetString("_isMember", isMember ? "true" : "false");
	}

	/// <summary>
	/// Gets the auth URL param.
	/// </summary>
	/// <returns>
	/// The auth URL param.
	/// </returns>
	public string GetAuthURLParam() {
		// Membership is read from PlayerPrefs on every call, so the world follows whichever login
		// was stored last.
		bool isCurMember = PlayerPrefs.GetString("_isMember") == "true";
		Debug.Log("member variable: " + isCurMember);
		
		string world = gameWorld;
		if(isCurMember) {
			world = gameWorld + "-M";
		}
		
		// Each value is escaped on its own, so characters such as '&' or '=' in a password cannot
		// break the query.
		return string.Format("_username={0}&_password={1}&_isMember={2}&_world={3}&_version={4}&_platform={5}", WWW.EscapeURL(PlayerPrefs.GetString("_username")), WWW.EscapeURL(PlayerPrefs.GetString("_password")), WWW.EscapeURL(PlayerPrefs.GetString("_isMember")), WWW.EscapeURL(world), WWW.EscapeURL(plVersion), WWW.EscapeURL(Application.platform.ToString()));
	}
	
	public WWWForm GetAuthPostParam() {
		// Builds the same fields as GetAuthURLParam but as form fields. WWWForm does its own
		// encoding, so nothing is escaped here.
		bool isCurMember = PlayerPrefs.GetString("_isMember") == "true";
		
		string world = gameWorld;
		if(isCurMember) {
			world = gameWorld + "-M";
		}
		
		WWWForm postParam = new WWWForm();
		postParam.AddField("_username", PlayerPrefs.GetString("_username"));
		postParam.AddField("_password", PlayerPrefs.GetString("_password"));
		postParam.AddField("_isMember", PlayerPrefs.GetString("_isMember"));
		postParam.AddField("_world", world);
		postParam.AddField("_version", plVersion);
		postParam.AddField("_platform", Application.platform.ToString());
		
		return postParam;
	}
	
	/// <summary>
	/// Removes the auth details.
	/// </summary>
	public void RemoveAuthDetails() {
		// Clears the credentials and current user whatever the remember-me setting.
		PlayerPrefs.DeleteKey("_username");
		PlayerPrefs.DeleteKey("_password");
		PlayerPrefs.DeleteKey("_isMember");
		PlayerPrefs.DeleteKey("currentUser");
	}
	//=============================================

		
	// ============== SUBMIT SCORE SECTION =============

	/// <summary>
	/// Submits the score.
	/// </summary>
	/// <param name='score'>
	/// Score.
	/// </param>
	public void SubmitScore(double score) {
		// The before hook fires even when no case matches. In NO_MODE and GUEST_MODE nothing is
		// sent and no further hook fires.
		beforeSubmitScoreDelegate();
		Debug.Log("Submitting score for game mode: " + plGameMode);
	
		switch (plGameMode) {
		case PLGameMode.SINGLE_MODE:
			submitSingleModeScore(score);
			break;
		case PLGameMode.PVP_MODE:
			submitPVPModeScore(score);
			break;
		case PLGameMode.GROUP_CHALLENGE_MODE:
			Debug.LogError("summit");
			submitGroupChallengeModeScore(score);
			break;
		}
	}
	
	/// <summary>
	/// Reads singleGameID, so StartSingleGameRequest must have set it.
	/// </summary>
	public void submitSingleModeScore(double score) {
		Debug.Log("id " + singleGameID + "score " + score);
		string url = string.Format(braneVioAPI + "/api/game/single/score");

		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("game", singleGameID.ToString());
		// Scores go as whole numbers: the double is cast to float and rounded by Mathf.RoundToInt.
		// For example, 1234.6 becomes 1235, and a value exactly halfway, such as 2.5, goes to the
		// even 2.
		postParam.AddField("score", Mathf.RoundToInt((float)score).ToString());
		
		Debug.Log("Sending request for url: " + url);
		Debug.Log("Posting score: " + (Mathf.RoundToInt((float)score)).ToString() + " for single game id: " + singleGameID.ToString());
		
		WWW www = new WWW(url, postParam);
		StartCoroutine(submitSingleModeScoreRequest(www));
	}
	
	IEnumerator submitSingleModeScoreRequest(WWW www) {
		DisplayLoadingScreen();		
		
		yield return www;
		
		if (www.error == null && www.isDone) {
			Debug.Log("WWW Ok!: " + www.text);
			
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			// object.Equals compares the parsed value with "OK" without a cast, so a missing or
			// non-string status simply counts as not OK.
			if (object.Equals(output["status"], "OK")) {
				isSingleScoreSuccessful = true;
				yield return new WaitForSeconds(1.0f);
				CloseLoadingScreen();
			}
			else {
				// A non-OK status resubmits tempScore at once. The mode is still set here, so
				// SubmitScore sends to the same endpoint before the mode is cleared below.
				ResubmitScore();
			}
			
			// The mode is cleared whether or not the status was OK, which also stops played-time
			// reporting.
			plGameMode = PLGameMode.NO_MODE;
			
			submitScoreDelegate();
			afterSubmitScoreDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			// On a transport error the mode stays set, so ResubmitScore from the error overlay's
			// close button reaches the same endpoint.
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Same flow as the single score, but against the PVP endpoint with pvpGameID.
	/// </summary>
	public void submitPVPModeScore(double score) {
		string url = string.Format(braneVioAPI + "/api/game/pvp/score");

		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("game", pvpGameID.ToString());
		postParam.AddField("score", Mathf.RoundToInt((float)score).ToString());
		Debug.Log("gameID: " + pvpGameID + "score" + (Mathf.RoundToInt((float)score)).ToString());
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(submitPVPModeScoreRequest(www));
	}
	
	IEnumerator submitPVPModeScoreRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null && www.isDone) {
			Debug.Log("WWW Ok!: " + www.text);
			
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			if (object.Equals(output["status"], "OK")) {
				isPVPScoreSuccessful = true;

				yield return new WaitForSeconds(1.0f);
				CloseLoadingScreen();
				
			}
			else {
				ResubmitScore();
			}
			
			plGameMode = PLGameMode.NO_MODE;
			
			submitScoreDelegate();
			afterSubmitScoreDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Group challenge scores go to the tournament score endpoint with groupChallengeGameID.
	/// </summary>
	public void submitGroupChallengeModeScore(double score) {
		string url = string.Format(braneVioAPI + "/api/game/tournament/score");

		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("game", groupChallengeGameID.ToString());
		postParam.AddField("score", Mathf.RoundToInt((float)score).ToString());
		Debug.Log("gameID: " + groupChallengeGameID + "score" + (Mathf.RoundToInt((float)score)).ToString());
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(submitGroupChallengeModeScoreRequest(www));
	}
	
	IEnumerator submitGroupChallengeModeScoreRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null && www.isDone) {
			Debug.Log("WWW Ok!: " + www.text);
			
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			if (object.Equals(output["status"], "OK")) {
				isGroupChallengeScoreSuccessful = true;
				
				yield return new WaitForSeconds(1.0f);
				CloseLoadingScreen();
				
			}
			else {
				ResubmitScore();
			}
			
			plGameMode = PLGameMode.NO_MODE;
			
			submitScoreDelegate();
			afterSubmitScoreDelegate();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			Debug.Log(plGameState);
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Goes back through SubmitScore, so the before-submit hook fires again and routing follows the
	/// current plGameMode.
	/// </summary>
	public void ResubmitScore() {
		SubmitScore(tempScore);
	}
	// ============================================
	
	
	// ================ FRIEND SECTION =============
	
	/// <summary>
	/// Retrieves the friends.
	/// </summary>
	/// <param name='order'>
	/// Order.
	/// </param>
	/// <param name='asc'>
	/// Asc.
	/// </param>
	public void RetrieveFriends(string order, bool asc) {
		frOrder = order;
		frAsc = asc;
		int page = 1;
		int length = 50;
		
		// Page and length come first here, unlike the other list queries, and asc goes as "True"
		// or "False".
		string url = string.Format(braneVioAPI + "/api/friend/list?page={0}&length={1}&order={2}&asc={3}", page.ToString(), length.ToString(), frOrder, frAsc.ToString());
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveFriendsRequest(www));
	}
	
	IEnumerator RetrieveFriendsRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			yield return new WaitForSeconds(0.5f);
			CloseLoadingScreen();
			IList output = (IList)MiniJSON.Json.Deserialize(www.text);
			friendsPlayers = PLPlayerDataObject.PLPlayerDataHelper.ParsePlayerDataArray(output);
			isFriendsPlayers = true;
			// After an add or delete, the loading overlay is closed once more. isAddDeleteFriend
			// stays true until ClearGameVariables.
			if(isAddDeleteFriend) {
				CloseLoadingScreen();
			}
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	/// <summary>
	/// Adds the friend.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void AddFriend(long id) {
		string url = string.Format(braneVioAPI + "/api/friend/follow");
		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("id", id.ToString());
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(AddFriendRequest(www));
	}
	
	IEnumerator AddFriendRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// Marks the next refresh as following an add or delete, then fetches the list again
			// with the last friend sort.
			isAddDeleteFriend = true;
			RetrieveFriends(frOrder, frAsc);
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
		
		// Runs whatever the outcome. On success, the chained refresh found the overlay already up
		// and recorded nothing new, so this call is what takes it down.
		CloseLoadingScreen();
	}
	
	/// <summary>
	/// Deletes the friend.
	/// </summary>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public void DeleteFriend(long id) {
		string url = string.Format(braneVioAPI + "/api/friend/unfollow");
		WWWForm postParam = this.GetAuthPostParam();
		postParam.AddField("id", id.ToString());
		Debug.Log("Sending request for url: " + url);
		WWW www = new WWW(url, postParam);
		StartCoroutine(DeleteFriendRequest(www));
	}
	
	IEnumerator DeleteFriendRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			isAddDeleteFriend = true;
			RetrieveFriends(frOrder, frAsc);
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
		CloseLoadingScreen();
	}
	
	/// <summary>
	/// Scans the cached friendsPlayers in order and stops at the first match, so the answer
	/// reflects the last completed friend fetch.
	/// </summary>
	public bool IsFriendInFriendList(long id) {
		bool result = false;
		
		for(int i = 0; i < friendsPlayers.Count; i++) {
			if(id == friendsPlayers[i].id) {
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	
	/// <summary>
	/// Searchs the friends.
	/// </summary>
	/// <param name='searchText'>
	/// Search text.
	/// </param>
	public void SearchFriends(string searchText) {
		// Unlike most requests, the loading overlay is raised here rather than in the coroutine.
		DisplayLoadingScreen();
		// A null search text is sent as an empty keyword. The text is escaped, and page 1 with
		// length 50 is requested.
		string url = string.Format(braneVioAPI + "/api/user/search?keyword={0}&page={1}&length={2}", WWW.EscapeURL(searchText ?? string.Empty), 1, 50);
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(SearchFriendsRequest(www));
	}
	
	IEnumerator SearchFriendsRequest(WWW www) {
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			IList output = (IList)MiniJSON.Json.Deserialize(www.text);
			searchFriendsPlayers = PLPlayerDataObject.PLPlayerDataHelper.ParsePlayerDataArray(output);
			isSearchFriendsPlayers = true;
			CloseLoadingScreen();
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	// ==============================================
	

	// ================ CHALLENGE SECTION ==========
	
	/// <summary>
	/// Retrieves the new group challenge.
	/// </summary>
	public void RetrieveNewGroupChallenge() {
		// Group challenges use from/length paging, starting at offset 0.
		string url = string.Format(braneVioAPI + "/api/game/tournament/findNew?from={0}&length={1}", 0, 50);
		url += ("&" + GetAuthURLParam());
		Debug.Log("Sending request for url: " + url.Split('?')[0]);
		WWW www = new WWW(url);
		StartCoroutine(RetrieveNewGroupChallengeRequest(www));
	}
	
	IEnumerator RetrieveNewGroupChallengeRequest(WWW www) {
		DisplayLoadingScreen();
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			yield return new WaitForSeconds(0.5f);
			CloseLoadingScreen();
			IDictionary output = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			Debug.Log(www.text);
			// The games sit in a "games" array of the response object.
			groupChallengeGames = PLChallengeGameDataObject.PLChallengeGameDataHelper.ParseChallengeGameDataArray((IList)output["games"]);
			isGroupChallengeGames = true;
		}
		else {
			Debug.Log("WWW Error: "+ www.error);
			
			if(www.responseHeaders.ContainsKey("ERROR")) {
				DisplayErrorScreen(www.responseHeaders["ERROR"].ToString(), true);
			}
			else {
				DisplayErrorScreen("Could not connect to server. Please try again later.", true);
			}
		}
	}
	
	// ===========================================
	
	
	// ================= ERROR SCREEN SECTION =============
	
	/// <summary>
	/// Displays the error screen.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	/// <param name='checkCurrentUser'>
	/// Check current user.
	/// </param>
	public void DisplayErrorScreen(string error, bool checkCurrentUser) {
		// With checkCurrentUser true, the overlay is skipped entirely when no currentUser is
		// stored, for example after logout.
		bool proceedErrorScreen = true;
		if(checkCurrentUser) {
			if(!PlayerPrefs.HasKey("currentUser")) {
				proceedErrorScreen = false;
			}
		}
		else {
			proceedErrorScreen = true;
		}
		
		if(proceedErrorScreen) {
			// FindObjectsOfType returns only active objects, so only what is visible right now
			// gets switched off and recorded.
			GameObject[] gameObjects = FindObjectsOfType<GameObject>();
			// The loading overlay is hidden before the scan, so it is not recorded and does not
			// come back when the error closes.
			loadingScreenGO.SetActive(false);
	
			for (int i = 0; i < gameObjects.Length; i++) {
				GameObject go = gameObjects[i];
				
				// Objects with these tags or named AdvertBgBanner stay on: the manager, cameras,
				// background, advert, backdrop and the overlay parts.
				if (go.tag != "PLManager" && 
					go.tag != "Background" &&
					go.tag != "Advert" &&
					go.tag != "MainCamera" &&
					go.tag != "GameInit" &&
					go.tag != "PLPersist" &&
					go.tag != "ERCloseButton" && 
					go.tag != "ERBGImage" && 
					go.tag != "BGCamera"  &&
					go.tag != "ERBGImage" && 
					go.tag != "LDBGImage" && 
					go.tag != "LDPLIcon" && 
					go.tag != "LDText" && 
					go.tag != "Backdrop" && 
					go.tag != "PLManager" && 
					go.tag != "PLCamera" && 
					go.name != "AdvertBgBanner") {
					// Recorded objects come back through CloseLoadingScreen, so closing the error
					// overlay through it restores the screens.
					disabledScreensGO.Add(go);
					go.SetActive(false);
				}
			}
			
			// The message is set before activation, so it is in place when the overlay appears.
			errorScreenGO.GetComponent<ERScreen>().error = error;
			errorScreenGO.SetActive(true);
		}
	}

	/// <summary>
	/// Displays the loading screen.
	/// </summary>
	public void DisplayLoadingScreen() {
		// Returns at once when the overlay is already up, so overlapping requests share one
		// overlay and one record.
		if(loadingScreenGO.activeSelf) {
			return;
		}
		
		GameObject[] gameObjects = FindObjectsOfType<GameObject>();
		// The error overlay is hidden before the scan, so it is not recorded and stays off when
		// loading ends.
		errorScreenGO.SetActive(false);

		for (int i = 0; i < gameObjects.Length; i++) {
			GameObject go = gameObjects[i];
			
			if (go.tag != "PLManager" && 
				go.tag != "Background" && 
				go.tag != "Advert" &&
				go.tag != "MainCamera" && 
				go.tag != "GameInit" &&
				go.tag != "PLPersist" &&
				go.tag != "ERCloseButton" && 
				go.tag != "ERBGImage" && 
				go.tag != "BGCamera"  &&
				go.tag != "ERBGImage"  && 
				go.tag != "LDBGImage" && 
				go.tag != "LDPLIcon" && 
				go.tag != "LDText" && 
				go.tag != "Backdrop"  && 
				go.tag != "PLCamera" && 
				go.name != "AdvertBgBanner") {
				disabledScreensGO.Add(go);
				go.SetActive(false);
			}
		}
		
		loadingScreenGO.SetActive(true);
	}
	
	/// <summary>
	/// Closes the loading screen.
	/// </summary>
	public void CloseLoadingScreen() {
		// Restores every object recorded by the two overlays; null checks skip objects destroyed
		// while hidden.
		for(int i = 0; i < disabledScreensGO.Count; i++) {
			if(disabledScreensGO[i] != null) {
				disabledScreensGO[i].SetActive(true);
			}
		}
		errorScreenGO.SetActive(false);
		loadingScreenGO.SetActive(false);
		// Replacing the list ends the record. An object recorded twice has simply been switched on
		// twice.
		disabledScreensGO = new List<GameObject>();
	}
	
	#region Advert

	// ================== ADVERT SECTION ==============
	
	/// <summary>
	/// Loads the website.
	/// </summary>
	public void LoadWebsite() {
		// Opens braneVioWebsite through Application.OpenURL.
		Application.OpenURL(braneVioWebsite);
	}
	
	/// <summary>
	/// Retrieves the advert.
	/// </summary>
	private void RetrieveAdvert() {
		// PL_SERVER_URL, when set, points the advert request at that server too.
		string serverURL = System.Environment.GetEnvironmentVariable("PL_SERVER_URL");
		// The override is read again on every refresh and rewrites adSourceURL, so it wins over an
		// inspector value.
		if(!string.IsNullOrEmpty(serverURL)) adSourceURL = serverURL.TrimEnd('/') + "/adsMAPI.aspx";
		// With isAdvert false, no request is made, so the advert image is never updated.
		if(isAdvert) {
			WWW www = new WWW(adSourceURL);
			Debug.Log("Sending request for url: " + adSourceURL);
			StartCoroutine(RetrieveAdvertRequest(www));
		}
	}
	
	IEnumerator RetrieveAdvertRequest(WWW www) {
		yield return www;
		
		if(www.error == null) {
			Debug.Log("WWW Ok!: " + www.text);
			// The as-cast gives null for a response that is not a JSON object, and both key checks
			// then skip it.
			IDictionary output = MiniJSON.Json.Deserialize(www.text) as IDictionary;
			
			if(output != null && output.Contains("imageURL")) {
				adImageURL = (string)output["imageURL"];
			}
			
			if(output != null && output.Contains("navigateURL")) {
				adNavigateURL = (string)output["navigateURL"];
			}
			
			// The image is requested only once a URL is known.
			if(adImageURL != string.Empty) {
				RetrieveAdImage();
			}
		}
		else {
			Debug.Log("Retrieve Advert Error: "+ www.error);
		}
	}
	
	/// <summary>
	/// Retrieves the ad image.
	/// </summary>
	private void RetrieveAdImage() {
		// Downloads the image at adImageURL; the response handler applies it.
		WWW www = new WWW(adImageURL);
		Debug.Log("Sending request for url: " + adImageURL);
		StartCoroutine(RetrieveAdImageRequest(www));
	}
	
	IEnumerator RetrieveAdImageRequest(WWW www) {
		yield return www;
		
		if(www.error == null) {
			Debug.Log("Ad image successfully retrieved");
			// The old texture is destroyed before it is replaced, so repeated refreshes do not
			// keep old textures; SetAdImage builds a new sprite right after.
			Destroy(adImageTexture);
			adImageTexture = www.texture;
			SetAdImage();
		}
		else {
			Debug.Log("Retrieve Advert Error: "+ www.error);
		}
	}
	
	private void SetAdImage() {
		// Does nothing until an image has been downloaded.
		if(adImageTexture != null) {
			// Builds the sprite at 100 pixels per unit with its pivot at the centre.
			advertGO.GetComponent<SpriteRenderer>().sprite = Sprite.Create(adImageTexture, new Rect(0, 0, adImageTexture.width, adImageTexture.height), new Vector2(0.5f, 0.5f), 100);
			
			// Stretches the image to 9.6×1.5 units. For example, a 480×75 texture makes a
			// 4.8×0.75-unit sprite, and scales of 2 and 2 bring it to 9.6×1.5.
			float scaleX = 960f / adImageTexture.width;
			float scaleY = 150f / adImageTexture.height;
			
			advertGO.transform.localScale = new Vector3(scaleX, scaleY, 1);

			// Also loads the AdmobAd banner at the bottom left, passing half the screen width and
			// 15% of its height, and hides it at once. ShowScreen and OpenBraneVio show it later.
			AdmobAd.Instance().LoadBannerAd(new Vector2((Screen.width*0.5f), (Screen.height*0.15f)), AdmobAd.AdLayout.Bottom_Left, Vector3.zero, true, null, AdmobAd.TagForChildrenDirectedTreatment.Unset);
			AdmobAd.Instance().HideBannerAd();

			// The collider size is in local units, so dividing by the scale cancels it: with scale
			// 2 the size is 4.8×0.75, which covers 9.6×1.5 world units and matches the stretched
			// image.
			advertGO.GetComponent<BoxCollider2D>().size = new Vector2(9.6f/scaleX, 1.5f/scaleY);
		}
	}
	
	/// <summary>
	/// Loads the advert link.
	/// </summary>
	public void LoadAdvertLink() {
		// Clicks before a navigateURL has arrived do nothing.
		if(adNavigateURL != string.Empty) {
			Debug.Log("Opening ad link");
			Application.OpenURL(adNavigateURL);
		}
	}

	#endregion
	
	
	// ======================================================

}

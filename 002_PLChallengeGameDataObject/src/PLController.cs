/*
 * Runs the platform's front end as one persistent controller: the start buttons, login entry,
 * shared popup dialog, remembered usernames and back-key navigation. Start calls Initialize, which
 * resets the paging and state fields, starts a country request, finds scene objects, and
 * subscribes handlers to PLEngine's completion and error events, so server replies come back into
 * this class's page setup methods. Navigation state is kept in currentPage and previousPage, and
 * Update reads them when Escape is pressed to pick a back action. The popup dialog is shared by
 * the alert and confirmation paths: the Show methods add button listeners and HideDialog removes
 * them. Remembered usernames persist in PlayerPrefs under separate key sets for member and
 * non-member logins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class PLController : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the first controller that wakes; later copies are destroyed, so this always
    /// points at the surviving instance.
    /// </summary>
    public static PLController Instance;
    #region BraneVio GameObject Reference
    // Get the GameObject that is used to control the GUI using events
    private GameObject braneVioBackgroundObject;
    /// <summary>
    /// Found by name in Initialize; Update calls ToggleEventSystem(true) at the end of every Escape
    /// press, whichever branch ran.
    /// </summary>
    private GameObject eventSystem;

    // Get the GameObject that needs to be controlled
    private GameObject braneVioButtonObject;
    /// <summary>
    /// Popup parts found by tag in SetupPopUpDialog; the same objects serve both the alert and the
    /// confirmation dialog.
    /// </summary>
    private GameObject popUpObject;
    private GameObject popUpYesButtonObject;
    private GameObject popUpNoButtonObject;
    private GameObject popUpOkayButtonObject;
    private GameObject popUpDialogTextObject;
    private GameObject loadingPageObject;
    private GameObject loadingPageHeaderTextObject;
    private GameObject loadingPageInfoTextObject;
    private GameObject loadingPageLoadingBarObject;
    private GameObject loadingWheelPageObject;
    private GameObject loadingWheelObject;
    private GameObject loadingWheelBackgroundObject;
    private Slider loadingPageLoadingBar;
    private GameObject gameOverObject;
    private GameObject gameOverButtonObject;
    #endregion

    #region Login Page Variables
    // Page navigation variable
    public Page currentPage;
    /// <summary>
    /// Only read in Update for the FriendProfile page: when it is NotificationData, Escape returns
    /// to the notification page instead of the friend page.
    /// </summary>
    public Page previousPage;
    /// <summary>
    /// Reset to None in Initialize together with both page fields.
    /// </summary>
    public GameplayMode gameplayMode;
    // Remember username flag
    private bool rememberUsername;
    #endregion

    #region Loading page variables
    // Flag to check it has complete querying from URL
    private bool doneLoginRequest;
    /// <summary>
    /// Initialize clears all five done flags and errorLoading to false.
    /// </summary>
    private bool doneButtonAvailabilityRequest;
    private bool doneProfileRequest;
    private bool doneNotificationRequest;
    private bool doneSubmitScoreRequest;
    private bool errorLoading;
    private Coroutine loadingCoroutine;

    // Loading Wheel position variables
    private float infoPageLoadingWheelXPos;
    /// <summary>
    /// Per-page X/Y offsets for the loading wheel, given fixed values in Initialize, e.g. the rank
    /// page uses 2.00 and -0.80.
    /// </summary>
    private float infoPageLoadingWheelYPos;
    private float playPageLoadingWheelXPos;
    private float playPageLoadingWheelYPos;
    private float rankPageLoadingWheelXPos;
    private float rankPageLoadingWheelYPos;
    private float friendPageLoadingWheelXPos;
    private float friendPageLoadingWheelYPos;
    private float friendProfilePageLoadingWheelXPos;
    private float friendProfilePageLoadingWheelYPos;
    #endregion

    #region Login/Profile Page Variables
    // Store Login/ProfileRequest variables
    private string username;
    private string password;
    private string version;
    private string platform;
    /// <summary>
    /// Kept as the text "True" or "False" rather than a bool; Vip sets "True", User and Guest set
    /// "False".
    /// </summary>
    private string isMember;
    /// <summary>
    /// Vip appends the "-M" suffix once and User strips it, so the value tracks the last login type
    /// chosen.
    /// </summary>
    public string world;
    /// <summary>
    /// Starts at 1, which is the English case in Language, so a first call of Language(1) changes
    /// nothing.
    /// </summary>
    private int languageIndex = 1;
    /// <summary>
    /// Set to "cn" or "en" in SetupScene from the language TranslateManager reports as selected.
    /// </summary>
    public string language;
    private string error;
    private string nickname;
    private string mobile;
    private string email;
    private string birthDate;
    private string country;
    private bool acceptTerm;
    /// <summary>
    /// Initialize sets the date parts to 1, 1 and 1900.
    /// </summary>
    private int day;
    private int month;
    private int year;

    // Toggle variables
    private bool toggleIsOff;
    #endregion


    #region Play Page Variables
    // Play page variables
    private int playButtonAvailabilityCheck;

    // Submit score variables
    private string score;
    private string playTime;
    #endregion

    #region Dynamically Created Play Page Variables
    // Play Page Game ID
    private string gameID;

    //For QickMatch info. 
    private string quickMatchBet;

    // Ensure that start game and end game are at least 60s
    private float playTimer;
    private bool isPlaying;
    private bool succesfullySubmitScore;

    // Group Challenge variables
    private int groupChallengeCount;
    /// <summary>
    /// Paging for group challenges: Initialize sets 3 per page and the current page to 0.
    /// </summary>
    private int maxGroupChallengePages;
    private int numberOfGroupChallengePerPage;
    private int currentGroupChallengePage;
    /// <summary>
    /// Created empty in Initialize.
    /// </summary>
    private List<int> groupChallengeRowNumber;
    private int groupChallengeChosenRow;

    // Opponent variables
    private int opponentCount;
    private int maxOpponentPages;
    private int numberOfOpponentPerPage;
    private int currentOpponentPage;
    #endregion

    #region  Dynamically Created Play Page Methods
    /// <summary>
    /// Raised by Guest only when something has subscribed; the null check keeps an unsubscribed
    /// guest click from throwing.
    /// </summary>
    public Action OnClickGuestButton;
    #endregion
    #region Notification Page Variables
    // User notification variables
    private string notificationID;
    private string notificationType;

    /// <summary>
    /// Notifications page three at a time, starting at page 0, with the row list created empty in
    /// Initialize.
    /// </summary>
    private int notificationCount;
    private int maxNotificationPages;
    private int numberOfNotificationPerPage;
    private int currentNotificationPage;
    private List<int> notificationRowNumber;
    #endregion

    #region News Page Variables
    // News variables
    private int newsCount;
    /// <summary>
    /// News shows one item per page, starting at page 0.
    /// </summary>
    private int maxNewsPages;
    private int numberOfNewsPerPage;
    private int currentNewsPage;
    #endregion

    #region History Page Variables
    // History variables
    private int historyCount;
    private int maxHistoryPages;
    private int numberOfHistoryPerPage;
    private int currentHistoryPage;
    private List<int> historyRowNumber;
    #endregion

    #region Friend Page Variables
    // Friend variables
    private int friendCount;
    /// <summary>
    /// Friends page six at a time, starting at page 0; userID starts as an empty string.
    /// </summary>
    private int maxFriendPages;
    private int numberOfFriendPerPage;
    private int currentFriendPage;
    private List<int> friendRowNumber;
    private string userID;
    private string friendRequestAlertMessage;
    private int foundFriendIndex;
    #endregion

    #region Friend/Rank Player Search Page Variables
    // Search User Page variables
    private string searchUserName;
    /// <summary>
    /// Search results also page six at a time; searchUserName starts as an empty string.
    /// </summary>
    private int searchUserCount;
    private int maxSearchUserPages;
    private int numberOfSearchUserPerPage;
    private int currentSearchUserPage;

    private List<int> searchUserRowNumber;
    #endregion

    #region RankPage Variables
    /// <summary>
    /// Each of the three rank lists pages four at a time, each starting at page 0.
    /// </summary>
    private int personalRankCount;
    private int maxPersonalRankPages;
    private int numberOfPersonalRankPerPage;
    private int currentPersonalRankPage;

    private int friendRankCount;
    private int maxFriendRankPages;
    private int numberOfFriendRankPerPage;
    private int currentFriendRankPage;

    private int topRankCount;
    private int maxTopRankPages;
    private int numberOfTopRankPerPage;
    private int currentTopRankPage;
    #endregion

    #region Events
    public Action OnStartGame;
    public Action OnCompleteSubmitScore;
    public Action OnCompleteLogout;
    public Action OnCompleteGame;
    #endregion

    /// <summary>
    /// Keeps the first controller alive across scene loads and destroys any later copy at once, so
    /// only one instance runs Initialize and subscribes to the engine events.
    /// </summary>
    void Awake() {
        if (Instance != null) {
            DestroyImmediate(gameObject);
            Debug.Log("Destroy Immediate");
        } else {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Debug.Log("Dont Destroy");
        }
    }

    // Use this for initialization
    void Start() {
        // Only the surviving instance gets here, because a copy destroyed in Awake never receives
        // Start.
        Initialize();
    }


    // Update is called once per frame
    void Update() {
        // Unity reports the Android back key as Escape; the branch taken depends on currentPage,
        // and the checks run top to bottom.
        if (Input.GetKeyDown(KeyCode.Escape)) {

            #region Escape Back Button Login
            // From either login page, back cancels the login.
            if (currentPage == Page.LoginUser
                || currentPage == Page.LoginVip) {
                CancelLogin();
            }
            #endregion

            #region Escape Back Button Info
            else if (currentPage == Page.Guest) {
                BackToMainMenu();
            }
            #endregion

            #region Escape Back Button Loading
            else if (currentPage == Page.Loading
                 || currentPage == Page.QuickMatchGame
                 || currentPage == Page.QuickMatchStartingGame
                 || currentPage == Page.GroupChallengeGame
                 || currentPage == Page.GroupChallengeStartingGame
                 || currentPage == Page.PracticeGame
                 || currentPage == Page.PracticeStartingGame
                 || currentPage == Page.ReturningToBraneVio
                 || currentPage == Page.TournamentGame
                 || currentPage == Page.TournamentStartingGame) {
                // On loading and in-game pages back does nothing except log, so a running game or
                // request is not left mid-way.
                Debug.Log("Loading");
            }
            #endregion

            #region Escape Back Button Register
            else if (currentPage == Page.Register) {
                // From Register, back goes to User, which reloads the user login page and refills
                // a remembered username.
                User();
            }
            #endregion

            #region Escape Back Button Notification Data
            else if (currentPage == Page.NotificationData) {
                BackToNotificationPage();
            }
            #endregion

            #region Escape Back Button History 
            else if (currentPage == Page.History) {
                BackToHistoryPage();
            }
            #endregion

            #region Escape Button Friend Profile 
            else if (currentPage == Page.FriendProfile) {
                // The friend profile can be opened from a notification or from the friend list;
                // previousPage decides which one back returns to.
                if (previousPage == Page.NotificationData) {
                    BackToNotificationPage();
                } else {
                    BackToFriendPage();
                }
            }
            #endregion

            #region Escape Back Button Others
            else if (currentPage == Page.None) {
                string[] buttonArr = new string[2];
                buttonArr[0] = TranslateManager.Instance.TranslateText("Yes");
                buttonArr[1] = TranslateManager.Instance.TranslateText("No");
                // With no page open, back shows a native quit alert; its button clicks go to
                // QuitGame, which Initialize subscribed to alertButtonClickedEvent.
                EtceteraAndroid.showAlert(
                    TranslateManager.Instance.TranslateText("Quit"),
                    TranslateManager.Instance.TranslateText("Do you want to quit?"),
                    TranslateManager.Instance.TranslateText("Yes"),
                    TranslateManager.Instance.TranslateText("No"));

            } else {
                // Any other page hides the loading wheel and returns to the profile page.
                ToggleLoadingWheel(false, false, 0.0f, 0.0f);
                BackToProfilePage();
            }

            #endregion
            ToggleEventSystem(true);
        }
    }

    /// <summary>
    /// Quits only when the clicked label equals the translated "Yes"; this matches because the
    /// alert in Update was built with the same translated text.
    /// </summary>
    public void QuitGame(string _Text) {
        if (_Text == TranslateManager.Instance.TranslateText("Yes")) {
            Application.Quit();
        }
    }

    #region Setup Methods
    private void Initialize() {
        // Resets every piece of controller state before any scene objects are looked up.
        version = "0.1.0";
        platform = Application.platform.ToString();
        world = "LZLK";
        currentPage = Page.None;
        previousPage = Page.None;
        gameplayMode = GameplayMode.None;

        userID = string.Empty;
        gameID = string.Empty;

        // Play button availability check starts at 1.
        playButtonAvailabilityCheck = 1;

        toggleIsOff = false;

        day = 1;
        month = 1;
        year = 1900;

        rememberUsername = false;

        doneLoginRequest = false;
        doneButtonAvailabilityRequest = false;
        doneProfileRequest = false;
        doneNotificationRequest = false;
        doneSubmitScoreRequest = false;
        errorLoading = false;

        //Loading wheel position for each page
        infoPageLoadingWheelXPos = 1.50f;
        infoPageLoadingWheelYPos = -0.50f;
        playPageLoadingWheelXPos = 1.50f;
        playPageLoadingWheelYPos = -0.50f;
        rankPageLoadingWheelXPos = 2.00f;
        rankPageLoadingWheelYPos = -0.80f;
        friendPageLoadingWheelXPos = 0.00f;
        friendPageLoadingWheelYPos = 0.00f;
        friendProfilePageLoadingWheelXPos = 0.00f;
        friendProfilePageLoadingWheelYPos = -0.50f;

        // Items per page for each list; every current page starts at 0 and every row list starts
        // empty.
        numberOfGroupChallengePerPage = 3;
        currentGroupChallengePage = 0;
        groupChallengeRowNumber = new List<int>();

        numberOfOpponentPerPage = 3;
        currentOpponentPage = 0;

        numberOfNotificationPerPage = 3;
        currentNotificationPage = 0;
        notificationRowNumber = new List<int>();

        numberOfNewsPerPage = 1;
        currentNewsPage = 0;

        numberOfHistoryPerPage = 3;
        currentHistoryPage = 0;
        historyRowNumber = new List<int>();

        numberOfFriendPerPage = 6;
        currentFriendPage = 0;
        friendRowNumber = new List<int>();

        numberOfPersonalRankPerPage = 4;
        currentPersonalRankPage = 0;

        numberOfFriendRankPerPage = 4;
        currentFriendRankPage = 0;

        numberOfTopRankPerPage = 4;
        currentTopRankPage = 0;


        numberOfSearchUserPerPage = 6;
        currentSearchUserPage = 0;
        searchUserRowNumber = new List<int>();
        searchUserName = string.Empty;

        // Started on this controller, which survives scene loads, so the coroutine is not stopped
        // by a scene change; username and password have not been assigned at this point, and the
        // last two arguments are passed as the text "1" and "20".
        StartCoroutine(PLEngine.Instance.RetrieveCountryRequest(username, password, version, platform, "false", world, "1", "20"));

        // PageManager is set up before the Setup calls below and before GetRememberUsername, which
        // look up its input fields and toggles.
        PageManager.Instance.Init();
        braneVioBackgroundObject = GameObject.Find("BraneVioBackground");
        eventSystem = GameObject.Find("BraneVioEventSystem");
        SetupAdvert();
        SetupLoadingPage();
        SetupGameOverButton();
        SetupPopUpDialog();
        // From here on, engine replies are routed into this class's page setup and completion
        // methods.
        SetupEngineCallbacks();
        SetupScene();
        ToggleBraneVio(false, true);

        // Links the native alert shown for the None page to QuitGame.
        EtceteraAndroidManager.alertButtonClickedEvent += QuitGame;
    }

    /// <summary>
    /// Also called again by Language, which rebuilds the start and login buttons in the new
    /// language and recomputes the language code.
    /// </summary>
    private void SetupScene() {
        SetupBraneVioButton();
        SetupLoginPage();
        SetupRegisterPage();
        CheckCountry();
        // Any selected language other than Chinese falls back to "en".
        if (TranslateManager.Instance.GetSelectedLanguage() == TranslateManager.Language.Chinese) {
            language = "cn";
        } else {
            language = "en";
        }
    }


    /// <summary>
    /// Each request type gets a completion handler and an error handler, and every error event goes
    /// to Error, so failures share one path.
    /// </summary>
    private void SetupEngineCallbacks() {
        #region Login Callbacks
        Debug.Log("Setting up Login Callbacks");
        PLEngine.Instance.OnLoginJobComplete += CompleteLoginRequest;
        PLEngine.Instance.OnButtonAvailabilityJobComplete += CompleteButtonAvailabilityRequest;
        PLEngine.Instance.OnProfileJobComplete += CompleteProfileRequest;

        PLEngine.Instance.OnLoginError += Error;
        PLEngine.Instance.OnButtonAvailabilityError += Error;
        PLEngine.Instance.OnProfileError += Error;
        #endregion
        #region Play Page Callbacks
        Debug.Log("Setting up Play Callbacks");

        #region QuickMatch
        Debug.Log("Setting up QuickMatch Callbacks");
        PLEngine.Instance.OnRetrieveQuickMatchDetailsJobComplete += SetupQuickMatchPage;
        PLEngine.Instance.OnRetrieveQuickMatchDetailsError += Error;

        // QuickMatch, group challenge, tournament and practice all start through
        // SucessfullyStartGame and finish through CompleteSubmitScore; only the detail loaders
        // differ per mode.
        PLEngine.Instance.OnSearchQuickMatchJobComplete += SucessfullyStartGame;
        PLEngine.Instance.OnSearchQuickMatchError += Error;

        PLEngine.Instance.OnSubmitQuickMatchScoreJobComplete += CompleteSubmitScore;
        PLEngine.Instance.OnSubmitQuickMatchScoreError += Error;
        #endregion
        #region GroupChallenge
        Debug.Log("Setting up GroupChallenge Callbacks");
        PLEngine.Instance.OnRetrieveGroupChallengeListJobComplete += SetupGroupChallengePage;
        PLEngine.Instance.OnRetrieveGroupChallengeListError += Error;

        PLEngine.Instance.OnPlayGroupChallengeGameJobComplete += SucessfullyStartGame;
        PLEngine.Instance.OnPlayGroupChallengeGameError += Error;

        PLEngine.Instance.OnSubmitGroupChallengeScoreJobComplete += CompleteSubmitScore;
        PLEngine.Instance.OnSubmitGroupChallengeScoreError += Error;
        #endregion
        #region Tournament
        Debug.Log("Setting up Tournament Callbacks");
        PLEngine.Instance.OnRetrieveTournamentStatusJobComplete += SetupTournamentPage;
        PLEngine.Instance.OnRetrieveTournamentStatusError += Error;

        PLEngine.Instance.OnPlayTournamentGameJobComplete += SucessfullyStartGame;
        PLEngine.Instance.OnPlayTournamentGameError += Error;

        PLEngine.Instance.OnSubmitTournamentScoreJobComplete += CompleteSubmitScore;
        PLEngine.Instance.OnSubmitTournamentScoreError += Error;
        #endregion
        #region Practice
        Debug.Log("Setting up Practice Callbacks");
        PLEngine.Instance.OnRetrievePracticeDetailsJobComplete += SetupPracticePage;
        PLEngine.Instance.OnRetrievePracticeDetailsError += Error;

        PLEngine.Instance.OnPlayPracticeGameJobComplete += SucessfullyStartGame;
        PLEngine.Instance.OnPlayPracticeGameError += Error;

        PLEngine.Instance.OnSubmitPlayPracticeTimeJobComplete += CompleteSubmitScore;
        PLEngine.Instance.OnSubmitPlayPracticeTimeError += Error;
        #endregion

        #region StockCount
        Debug.Log("Setting up StockCount Callbacks");
        // A completed stock count request leads to ReturnToBraneVio.
        PLEngine.Instance.OnRetrieveStockCountJobComplete += ReturnToBraneVio;
        PLEngine.Instance.OnRetrieveStockCountError += Error;
        #endregion
        #endregion
        #region Notification Page Callbacks
        Debug.Log("Setting up Notification Callbacks");
        PLEngine.Instance.OnRetrieveNotificationJobComplete += CompleteNotificationRequest;
        PLEngine.Instance.OnRetrieveNotificationError += Error;

        Debug.Log("Setting up Notification Data Callbacks");
        PLEngine.Instance.OnRetrieveNotificationDataJobComplete += SetupNotificationDataPage;
        PLEngine.Instance.OnRetrieveNotificationDataError += Error;
        #endregion

        #region News Page Callbacks
        Debug.Log("Setting up News Callbacks");
        PLEngine.Instance.OnRetrieveNewsJobComplete += SetupNewsPage;
        PLEngine.Instance.OnRetrieveNewsError += Error;
        #endregion

        #region History Page Callbacks
        Debug.Log("Setting up History Callbacks");
        PLEngine.Instance.OnRetrieveHistoryJobComplete += SetupHistoryPage;
        PLEngine.Instance.OnRetrieveHistoryError += Error;
        #endregion

        #region Friend Page Callbacks
        Debug.Log("Setting up Friend Callbacks");
        // Friend list and all three rank lists first go through SetUserImage instead of straight
        // to a page setup.
        PLEngine.Instance.OnRetrieveFriendListJobComplete += SetUserImage;
        PLEngine.Instance.OnRetrieveFriendListError += Error;

        Debug.Log("Setting up SearchUser Callbacks");
        // Search results go to SetupFriendPage, the same method the profile picture completion
        // calls.
        PLEngine.Instance.OnSearchUserJobComplete += SetupFriendPage;
        PLEngine.Instance.OnSearchUserError += Error;

        Debug.Log("Setting up AddFriend Callbacks");
        // Add, delete, accept and reject friend all finish in CompleteFriendRequest.
        PLEngine.Instance.OnAddFriendJobComplete += CompleteFriendRequest;
        PLEngine.Instance.OnAddFriendError += Error;

        Debug.Log("Setting up DeleteFriend Callbacks");
        PLEngine.Instance.OnDeleteFriendJobComplete += CompleteFriendRequest;
        PLEngine.Instance.OnDeleteFriendError += Error;

        Debug.Log("Setting up AcceptFriend Callbacks");
        PLEngine.Instance.OnAcceptFriendJobComplete += CompleteFriendRequest;
        PLEngine.Instance.OnAcceptFriendError += Error;

        Debug.Log("Setting up RejectFriend Callbacks");
        PLEngine.Instance.OnRejectFriendJobComplete += CompleteFriendRequest;
        PLEngine.Instance.OnRejectFriendError += Error;
        #endregion
        #region Rank Page Callbacks
        Debug.Log("Setting up Ranking Callbacks");
        PLEngine.Instance.OnRetrievePersonalRankPageJobComplete += SetUserImage;
        PLEngine.Instance.OnRetrievePersonalRankPageError += Error;

        PLEngine.Instance.OnRetrieveFriendRankPageJobComplete += SetUserImage;
        PLEngine.Instance.OnRetrieveFriendRankPageError += Error;

        PLEngine.Instance.OnRetrieveTopRankPageJobComplete += SetUserImage;
        PLEngine.Instance.OnRetrieveTopRankPageError += Error;
        #endregion
        #region Register Callbacks
        Debug.Log("Setting up Register Callbacks");
        PLEngine.Instance.OnRegisterJobComplete += CompleteRegister;
        PLEngine.Instance.OnRegisterError += Error;

        Debug.Log("Setting up Country Callbacks");
        // Assigned with = instead of +=, so this replaces any handler already on the country list
        // event instead of adding to it.
        PLEngine.Instance.OnRetrieveCountryListJobComplete = CheckCountry;
        PLEngine.Instance.OnRetrieveCountryListError += Error;

        Debug.Log("Setting up Texture Callbacks");
        // A finished profile picture request leads to SetupRankDataPage; the separate
        // OnProfilePictureJobComplete event below leads to SetupFriendPage.
        PLEngine.Instance.OnProfilePictureCompleteRequest += SetupRankDataPage;
        PLEngine.Instance.OnProfilePictureError += Error;

        Debug.Log("Setting up Profile Image Callback");
        PLEngine.Instance.OnProfilePictureJobComplete += SetupFriendPage;
        #endregion
    }
    #endregion

    #region Advert Methods
    /// <summary>
    /// Finds the advert object by name, passes it to PLAdvertManager, starts loading an advert, and
    /// makes a click on it call LoadAdvertLink.
    /// </summary>
    private void SetupAdvert() {
        GameObject advertObject = GameObject.Find("BraneVioAdvert");
        PLAdvertManager.Instance.SetAdsObject(advertObject);
        PLAdvertManager.Instance.RetrieveAdvert();
        IOManager.Instance.SetCustomCallBack(advertObject.GetComponent<Button>(), PLAdvertManager.Instance.LoadAdvertLink);
    }
    #endregion


    #region Start Page Methods
    /// <summary>
    /// Finds the three start buttons by tag, translates their labels, and binds them to Guest, User
    /// and Vip.
    /// </summary>
    private void SetupBraneVioButton() {
        braneVioButtonObject = GameObject.FindGameObjectWithTag("BraneVio_Button");
        GameObject guestButtonObject = GameObject.FindGameObjectWithTag("BraneVio_GuestButton");
        GameObject userButtonObject = GameObject.FindGameObjectWithTag("BraneVio_UserButton");
        GameObject vipButtonObject = GameObject.FindGameObjectWithTag("BraneVio_VipButton");
        Button guestButton = guestButtonObject.GetComponent<Button>();
        Button userButton = userButtonObject.GetComponent<Button>();
        Button vipButton = vipButtonObject.GetComponent<Button>();
        TranslateManager.Instance.TranslateCustomButton(guestButton);
        TranslateManager.Instance.TranslateCustomButton(userButton);
        TranslateManager.Instance.TranslateCustomButton(vipButton);

        IOManager.Instance.SetCustomCallBack(guestButton, Guest);
        IOManager.Instance.SetCustomCallBack(userButton, User);
        IOManager.Instance.SetCustomCallBack(vipButton, Vip);
    }

    /// <summary>
    /// Guest entry skips login: it marks the player as a non-member, hides the loading page and
    /// raises OnClickGuestButton for any subscriber.
    /// </summary>
    private void Guest() {
        SetCurrentPage(Page.Guest);
        Debug.Log("Guest Button Clicked");
        isMember = "False";
        ToggleBraneVio(false, false);
        ToggleLoadingPage(false);
        if (OnClickGuestButton != null) {
            OnClickGuestButton();
        }
    }

    /// <summary>
    /// Removes every "-M" from world, e.g. "LZLK-M" becomes "LZLK", then loads the user login page.
    /// </summary>
    private void User() {
        Debug.Log("User Button Clicked");
        SetCurrentPage(Page.LoginUser);
        isMember = "False";
        world = world.Replace("-M", "");
        ToggleBraneVio(true, false);
        ToggleLoadingPage(false);
        ChangeScene("LoginAsUserPage");
        // Runs after isMember is set to "False" above, so it reads the USER_ keys.
        GetRememberUsername();
    }

    /// <summary>
    /// The Contains check keeps the suffix from doubling: "LZLK" becomes "LZLK-M", and a second
    /// call leaves "LZLK-M" unchanged.
    /// </summary>
    private void Vip() {
        Debug.Log("Vip Button Clicked");
        SetCurrentPage(Page.LoginVip);
        isMember = "True";
        if (!world.Contains("-M")) {
            world = world + "-M";
        }
        ToggleBraneVio(true, false);
        ToggleLoadingPage(false);
        ChangeScene("LoginAsVipPage");
        GetRememberUsername();
    }

    /// <summary>
    /// Index 2 selects Chinese; 1 and any other value select English. The canvas is refreshed and
    /// the scene set up again only when the index changes; the raw index is stored, so after
    /// Language(3) a call to Language(1) still runs.
    /// </summary>
    public void Language(int index) {
        if (languageIndex != index) {
            switch (index) {
                case 1:
                TranslateManager.Instance.SetSelectedLanguage(TranslateManager.Language.English);
                break;
                case 2:
                TranslateManager.Instance.SetSelectedLanguage(TranslateManager.Language.Chinese);
                break;
                default:
                TranslateManager.Instance.SetSelectedLanguage(TranslateManager.Language.English);
                break;
            }

            PageManager.Instance.RefreshCanvas();
            SetupScene();
            languageIndex = index;
        }
    }

    /// <summary>
    /// Stores the remember choice that CheckRememberUsername acts on later.
    /// </summary>
    private void RememberUsername(bool _remember) {
        if (_remember) {
            rememberUsername = true;
        } else {
            rememberUsername = false;
        }
    }

    /// <summary>
    /// When remembering, saves the username and the toggle state under VIP_ or USER_ keys, chosen
    /// by GetIsMember. When not remembering, deletes that login type's keys, leaving the other
    /// type's keys in place. PlayerPrefs.Save then writes the change to disk.
    /// </summary>
    private void CheckRememberUsername() {
        Debug.Log("Checking RememberUsername");
        if (rememberUsername) {
            if (GetIsMember()) {
                PlayerPrefs.SetString("VIP_USERNAME", username);
                PlayerPrefs.SetString("VIP_REMEMBERME", PageManager.Instance.GetToggleGameObject("Vip_RememberMe_Toggle").toggleRef.isOn.ToString());
            } else {
                PlayerPrefs.SetString("USER_USERNAME", username);
                PlayerPrefs.SetString("USER_REMEMBERME", PageManager.Instance.GetToggleGameObject("User_RememberMe_Toggle").toggleRef.isOn.ToString());
            }
        } else {
            if (GetIsMember()) {
                if (PlayerPrefs.HasKey("VIP_USERNAME")) {
                    PlayerPrefs.DeleteKey("VIP_USERNAME");
                }
                if (PlayerPrefs.HasKey("VIP_REMEMBERME")) {
                    PlayerPrefs.DeleteKey("VIP_REMEMBERME");
                }
            } else {
                if (PlayerPrefs.HasKey("USER_USERNAME")) {
                    PlayerPrefs.DeleteKey("USER_USERNAME");
                }
                if (PlayerPrefs.HasKey("USER_REMEMBERME")) {
                    PlayerPrefs.DeleteKey("USER_REMEMBERME");
                }
            }
        }
        Debug.Log("Save");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Refills the login page for the current login type; only the presence of the REMEMBERME key
    /// is checked, and its stored text is not read, so the toggle is switched on whenever the key
    /// exists.
    /// </summary>
    private void GetRememberUsername() {
        Debug.Log("Getting Remember Username");
        if (GetIsMember()) {
            if (PlayerPrefs.HasKey("VIP_USERNAME")) {
                Debug.Log("Found username");
                PageManager.Instance.GetInputfieldGameObject("Vip_Username_InputField").inputFieldRef.text = PlayerPrefs.GetString("VIP_USERNAME");

                Debug.Log(PlayerPrefs.GetString("VIP_USERNAME"));
            }
            if (PlayerPrefs.HasKey("VIP_REMEMBERME")) {
                Debug.Log("Found RememberMe");
                PageManager.Instance.GetToggleGameObject("Vip_RememberMe_Toggle").toggleRef.isOn = true;
            }
        } else {
            if (PlayerPrefs.HasKey("USER_USERNAME")) {
                PageManager.Instance.GetInputfieldGameObject("User_Username_InputField").inputFieldRef.text = PlayerPrefs.GetString("USER_USERNAME");
            }
            if (PlayerPrefs.HasKey("USER_REMEMBERME")) {
                PageManager.Instance.GetToggleGameObject("User_RememberMe_Toggle").toggleRef.isOn = true;
            }
        }
    }

    /// <summary>
    /// The popup starts hidden once its parts are found.
    /// </summary>
    private void SetupPopUpDialog() {
        popUpObject = GameObject.FindGameObjectWithTag("BraneVio_PopUp_Dialog");
        popUpYesButtonObject = GameObject.FindGameObjectWithTag("BraneVio_PopUp_Yes_Button");
        popUpNoButtonObject = GameObject.FindGameObjectWithTag("BraneVio_PopUp_No_Button");
        popUpOkayButtonObject = GameObject.FindGameObjectWithTag("BraneVio_PopUp_Okay_Button");
        popUpDialogTextObject = GameObject.FindGameObjectWithTag("BraneVio_PopUp_Dialog_Text");
        TogglePopUpDialog(false);
    }

    /// <summary>
    /// Does nothing when no popup object was found by tag.
    /// </summary>
    private void TogglePopUpDialog(bool _show) {
        if (popUpObject != null) {
            if (_show) {
                popUpObject.SetActive(true);
            } else {
                popUpObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows only the Okay button. Each call adds another listener to it, and listeners add up
    /// until HideDialog removes them all.
    /// </summary>
    private void ShowAlertDialog(string _dialogText, Action _okayCallBack) {
        TogglePopUpDialog(true);
        popUpOkayButtonObject.SetActive(true);
        popUpYesButtonObject.SetActive(false);
        popUpNoButtonObject.SetActive(false);
        Button okayButton = popUpOkayButtonObject.GetComponent<Button>();
        TranslateManager.Instance.TranslateCustomButton(okayButton);

        popUpDialogTextObject.GetComponent<Text>().text = _dialogText;

        okayButton.onClick.AddListener(() => {
            _okayCallBack();
        });
    }

    /// <summary>
    /// Shows Yes and No and hides Okay; as with the alert, listeners stay on the buttons until
    /// HideDialog clears them.
    /// </summary>
    private void ShowConfirmationDialog(string _dialogText, Action _yesCallBack, Action _noCallBack) {
        TogglePopUpDialog(true);
        popUpOkayButtonObject.SetActive(false);
        popUpYesButtonObject.SetActive(true);
        popUpNoButtonObject.SetActive(true);
        Button yesButton = popUpYesButtonObject.GetComponent<Button>();
        Button noButton = popUpNoButtonObject.GetComponent<Button>();
        TranslateManager.Instance.TranslateCustomButton(yesButton);
        TranslateManager.Instance.TranslateCustomButton(noButton);

        popUpDialogTextObject.GetComponent<Text>().text = _dialogText;


        yesButton.onClick.AddListener(() => {
            _yesCallBack();
        });

        noButton.onClick.AddListener(() => {
            _noCallBack();
        });
    }

    /// <summary>
    /// Switches all three buttons back on, removes every listener, clears the text, then hides the
    /// popup; the next Show call decides again which buttons are visible.
    /// </summary>
    private void HideDialog() {
        popUpOkayButtonObject.SetActive(true);
        popUpYesButtonObject.SetActive(true);
        popUpNoButtonObject.SetActive(true);
        Button okayButton = popUpOkayButtonObject.GetComponent<Button>();
        Button yesButton = popUpYesButtonObject.GetComponent<Button>();
        Button noButton = popUpNoButtonObject.GetComponent<Button>();
        okayButton.onClick.RemoveAllListeners();
        noButton.onClick.RemoveAllListeners();
        yesButton.onClick.RemoveAllListeners();
        popUpDialogTextObject.GetComponent<Text>().text = string.Empty;
        TogglePopUpDialog(false);
    }
    #endregion
}

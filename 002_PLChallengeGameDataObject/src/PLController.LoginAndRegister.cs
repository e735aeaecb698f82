/*
 * Drives the account flow: the loading screen, login, registration with birth-date clamping,
 * logout and the profile page that follows a successful login. A login click starts the
 * LoadingPage coroutine and the engine's login request together. The coroutine then fills the
 * progress bar in four stages and waits on a done flag at each one. The Complete* handlers set
 * those flags, and each stage starts the next engine request only after the previous flag is set,
 * so the requests run strictly one after another. Every wait loop also checks errorLoading, and
 * the shared username, password and registration fields persist between calls so that retries and
 * later requests reuse them.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PLController : MonoBehaviour
{
    #region Loading Page
    /// <summary>
    /// Tag lookups only find active objects, so this must run while the loading objects are still
    /// active. The toggles below then hide them, and a second call after that would get null and
    /// fail on GetComponent.
    /// </summary>
    void SetupLoadingPage()
    {
        //grab loading game objects
        loadingWheelPageObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingWheelPage");
        loadingWheelObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingWheel");
        loadingWheelBackgroundObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingWheelBackground");

        loadingPageObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingPage");
        loadingPageHeaderTextObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingPage_Header_Text");
        loadingPageInfoTextObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingPage_Info_Text");
        loadingPageLoadingBarObject = GameObject.FindGameObjectWithTag("BraneVio_LoadingPage_LoadingBar");

        loadingPageLoadingBar = loadingPageLoadingBarObject.GetComponent<Slider>();


        // Starts with both the wheel and its background hidden and recentred, the loading page
        // hidden, and all progress flags cleared.
        ToggleLoadingWheel(false, false);
        ToggleLoadingPage(false);
        ResetLoadingPage();
    }

    /// <summary>
    /// Coroutine that runs the staged login sequence. For each stage it eases the bar to 0.2, 0.5,
    /// 0.7 and then 1.0, then polls a done flag every 0.1 real seconds before starting the next
    /// request. If errorLoading becomes true, every remaining loop breaks at once and every guarded
    /// step is skipped. The coroutine then ends without calling SetupProfilePage, and it does not
    /// hide the loading page.
    /// </summary>
    IEnumerator LoadingPage()
    {
        var loadingText = loadingPageInfoTextObject.GetComponent<Text>();
        
        // ResetLoadingPage runs here, before the first yield, so the flags are cleared before the
        // login request that the caller starts afterwards.
        SetCurrentPage(Page.Loading);

        ResetLoadingPage();
        ToggleLoadingPage(true);
        PageManager.Instance.HidePage();

        //progress your init here and increase the slider value accordingly
        if (!errorLoading)
        {
            Debug.Log("Logining in..");
            loadingText.text = TranslateManager.Instance.TranslateText("Connecting to server");
            loadingText.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];
        }
        // The loop compares for exact float equality, so it only ends because the snap below
        // assigns exactly 0.2f. Each step closes 10% of the gap. From 0 it moves to 0.02, then
        // 0.038, and so on. The remaining gap 0.2·0.9^n drops under 0.001 after 51 steps.
        while (loadingPageLoadingBar.value != 0.2f)
        {
            if (errorLoading)
            {
                break;
            }
            // Lerp with t = 0.1 approaches the target but does not reach it in a useful number of
            // steps, which is why the threshold snap is needed.
            loadingPageLoadingBar.value = Mathf.Lerp(loadingPageLoadingBar.value, 0.2f, 0.1f);
            if (loadingPageLoadingBar.value > 0.199f)
            {
                loadingPageLoadingBar.value = 0.2f;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.001f));
        }
        // The login request was started by LoginUser alongside this coroutine, so the bar
        // animation overlaps with the network wait rather than adding to it.
        while (!doneLoginRequest)
        {
            if (errorLoading)
            {
                break;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.1f));
        }

        if (!errorLoading)
        {
            // Only starts after the login completion flag, so this request always follows a
            // finished login unless an error aborted the sequence.
            GetButtonAvailabilityInfoDuringLogin();
            Debug.Log("Getting Button Availability Info..");
            loadingText.text = TranslateManager.Instance.TranslateText("Retrieving Data");
        }
        while (loadingPageLoadingBar.value != 0.5f)
        {
            if (errorLoading)
            {
                break;
            }
            // From 0.2 toward 0.5 the gap is 0.3, so it needs 55 steps of 10% before the remaining
            // distance falls under 0.001 and the value snaps.
            loadingPageLoadingBar.value = Mathf.Lerp(loadingPageLoadingBar.value, 0.5f, 0.1f);
            if (loadingPageLoadingBar.value > 0.499f)
            {
                loadingPageLoadingBar.value = 0.5f;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.001f));
        }
        while (!doneButtonAvailabilityRequest)
        {
            if (errorLoading)
            {
                break;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.1f));
        }

        if (!errorLoading)
        {
            // The notification request is started only after the button availability flag is set.
            GetNotificationInfoDuringLogin();
            Debug.Log("Getting Notification Info...");
            loadingText.text = TranslateManager.Instance.TranslateText("Retrieving Data");
        }
        while (loadingPageLoadingBar.value != 0.7f)
        {
            if (errorLoading)
            {
                break;
            }
            loadingPageLoadingBar.value = Mathf.Lerp(loadingPageLoadingBar.value, 0.7f, 0.1f);
            if (loadingPageLoadingBar.value > 0.699f)
            {
                loadingPageLoadingBar.value = 0.7f;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.001f));
        }
        while (!doneNotificationRequest)
        {
            if (errorLoading)
            {
                break;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.1f));
        }

        if (!errorLoading)
        {
            GetProfileInfoDuringLogin();
            Debug.Log("Getting Profile Info...");
            loadingText.text = TranslateManager.Instance.TranslateText("Retrieving Profile");
            // From here on, notification results are routed to SetupNotificationPage instead of
            // setting doneNotificationRequest. Later notification jobs therefore update the
            // notification page and no longer count as a loading stage.
            PLEngine.Instance.OnRetrieveNotificationJobComplete -= CompleteNotificationRequest;
            PLEngine.Instance.OnRetrieveNotificationJobComplete += SetupNotificationPage;
        }
        while (loadingPageLoadingBar.value != 1)
        {
            if (errorLoading)
            {
                break;
            }
            loadingPageLoadingBar.value = Mathf.Lerp(loadingPageLoadingBar.value, 1, 0.1f);
            if (loadingPageLoadingBar.value > 0.999f)
            {
                loadingPageLoadingBar.value = 1;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.001f));
        }
        // CompleteProfileRequest sets this flag after starting the profile picture download, so
        // the picture may still be loading when the profile page is built.
        while (!doneProfileRequest)
        {
            if (errorLoading)
            {
                break;
            }
            yield return StartCoroutine(WaitForRealSeconds(0.1f));
        }

        if (!errorLoading)
        {
            Debug.Log("Complete Loading. Changing Scene");
            loadingText.text = TranslateManager.Instance.TranslateText("Logining in");
            ToggleLoadingPage(false);
            // Builds and shows the profile page only on an error-free run.
            SetupProfilePage();            
        }
    }


    /// <summary>
    /// Does nothing when the page object was never found, so it is safe to call before setup.
    /// </summary>
    void ToggleLoadingPage(bool _show)
    {
        if (loadingPageObject != null)
        {
            if (_show)
            {
                loadingPageObject.SetActive(true);
            }
            else
            {
                loadingPageObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears all five done flags and errorLoading. This includes doneSubmitScoreRequest, which no
    /// stage here waits on. A new loading run therefore cannot be completed early by flags left
    /// over from a previous run.
    /// </summary>
    void ResetLoadingPage()
    {
        // The header stays a fixed string, while the info line below is translated and given the
        // font of the selected language.
        loadingPageHeaderTextObject.GetComponent<Text>().text = "Loading...";
        var textNode = loadingPageInfoTextObject.GetComponent<Text>();
        textNode.text = TranslateManager.Instance.TranslateText("Logining In");
        textNode.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];
        
        loadingPageLoadingBar.value = 0;

        doneLoginRequest = false;
        doneButtonAvailabilityRequest = false;
        doneProfileRequest = false;
        doneNotificationRequest = false;
        doneSubmitScoreRequest = false;
        
        errorLoading = false;
    }

    /// <summary>
    /// _x and _y set the wheel's world position while its z is kept. Hiding the wheel moves it back
    /// to (0, 0) so the next show starts centred. The background is toggled separately from the
    /// page and follows _showBackground even when the wheel page object is missing.
    /// </summary>
    void ToggleLoadingWheel(bool _show, bool _showBackground = false, float _x = 0, float _y = 0)
    {
        if (loadingWheelPageObject != null)
        {
            if (_show)
            {
                loadingWheelPageObject.SetActive(true);
                if (loadingWheelObject != null)
                {
                    loadingWheelObject.transform.position = new Vector3(_x, _y, loadingWheelObject.transform.position.z);
                }
            }
            else
            {
                loadingWheelPageObject.SetActive(false);
                // This dereferences loadingWheelObject without the null check used in the show
                // branch.
                loadingWheelObject.transform.position = new Vector3(0, 0, loadingWheelObject.transform.position.z);
            }
        }

        if (loadingWheelBackgroundObject != null)
        {
            if (_showBackground)
            {
                loadingWheelBackgroundObject.SetActive(true);
            }
            else
            {
                loadingWheelBackgroundObject.SetActive(false);
            }
        }
        
    }
    #endregion

    #region Login Page

    /// <summary>
    /// The user and VIP login pages share the same LoginUser and RememberUsername handlers.
    /// LoginUser uses currentPage to decide which page's fields to read.
    /// </summary>
    void SetupLoginPage()
    {
        Debug.Log("Setting up login page");
      
        Debug.Log("Setting up login page buttons");
        IOManager.Instance.SetButtonCallBack("User_Login_Button", LoginUser);
        IOManager.Instance.SetButtonCallBack("User_Cancel_Button", CancelLogin);
        IOManager.Instance.SetButtonCallBack("User_Register_Button", RegisterPage);
        IOManager.Instance.SetToggleCallBack("User_RememberMe_Toggle", RememberUsername);

        IOManager.Instance.SetButtonCallBack("Vip_Login_Button", LoginUser);
        IOManager.Instance.SetButtonCallBack("Vip_Cancel_Button", CancelLogin);
        IOManager.Instance.SetToggleCallBack("Vip_RememberMe_Toggle", RememberUsername);
    }

    /// <summary>
    /// Reads credentials from whichever login page is current. If currentPage is neither login
    /// page, the fields are not read and username and password keep their previous values. An empty
    /// field only reveals that page's missing-field text. Otherwise the loading coroutine starts,
    /// and then the login request with the shared version, platform, membership and world values.
    /// </summary>
    void LoginUser()
    {
        // Hides the missing-field texts first, so a field that is now filled does not keep showing
        // its warning from the last attempt.
        ResetLoginMissingText();
        if (currentPage == Page.LoginUser)
        {
            username = IOManager.Instance.GetInputFieldDataString("User_Username_InputField");
            password = IOManager.Instance.GetInputFieldDataString("User_Password_InputField");
        }
        else if (currentPage == Page.LoginVip)
        {
            username = IOManager.Instance.GetInputFieldDataString("Vip_Username_InputField");
            password = IOManager.Instance.GetInputFieldDataString("Vip_Password_InputField");
        }

        // Both fields are checked separately below, so an attempt with both fields empty shows
        // both warnings at once.
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
        {
            Debug.Log("Error (empty text field)");
            if (string.IsNullOrEmpty(username))
            {
                if (currentPage == Page.LoginUser)
                {
                    PageManager.Instance.GetTextGameObject("User_Username_Missing_Text").textGO.SetActive(true);
                }
                else if (currentPage == Page.LoginVip)
                {
                    PageManager.Instance.GetTextGameObject("Vip_Username_Missing_Text").textGO.SetActive(true);
                }
            }
            if (string.IsNullOrEmpty(password))
            {
                if (currentPage == Page.LoginUser)
                {
                    PageManager.Instance.GetTextGameObject("User_Password_Missing_Text").textGO.SetActive(true);
                }
                else if (currentPage == Page.LoginVip)
                {
                    PageManager.Instance.GetTextGameObject("Vip_Password_Missing_Text").textGO.SetActive(true);
                }
            }
        }
        else
        {            
            CheckRememberUsername();
            // The coroutine is started before the request, so its synchronous first step,
            // ResetLoadingPage, cannot wipe a completion flag set by this request. The handle is
            // kept in loadingCoroutine.
            loadingCoroutine = StartCoroutine(LoadingPage());
            StartCoroutine(PLEngine.Instance.LoginRequest(username, password, version, platform, isMember, world));
        }
    }

    /// <summary>
    /// Hides both the username and the password warning of the current login page; on any other
    /// page it does nothing.
    /// </summary>
    void ResetLoginMissingText()
    {
        if (currentPage == Page.LoginUser)
        {
            PageManager.Instance.GetTextGameObject("User_Username_Missing_Text").textGO.SetActive(false);
        }
        else if (currentPage == Page.LoginVip)
        {
            PageManager.Instance.GetTextGameObject("Vip_Username_Missing_Text").textGO.SetActive(false);
        }
        
        if (currentPage == Page.LoginUser)
        {
            PageManager.Instance.GetTextGameObject("User_Password_Missing_Text").textGO.SetActive(false);
        }
        else if(currentPage == Page.LoginVip)
        {
            PageManager.Instance.GetTextGameObject("Vip_Password_Missing_Text").textGO.SetActive(false);
        }
    }

    /// <summary>
    /// Setting the page to None makes later LoginUser and ResetLoginMissingText calls match neither
    /// login page.
    /// </summary>
    void CancelLogin()
    {
        ToggleBraneVio(false, true);
        SetCurrentPage(Page.None);
    }
    #endregion
    
    #region Login Request
    /// <summary>
    /// Each of these helpers starts one engine request with the stored credentials. LoadingPage
    /// calls them in order: button availability, then notifications, then profile.
    /// </summary>
    void GetProfileInfoDuringLogin()
    {
        StartCoroutine(PLEngine.Instance.ProfileRequest(username, password, version, platform, isMember, world));
    }

    void GetButtonAvailabilityInfoDuringLogin()
    {
        StartCoroutine(PLEngine.Instance.ButtonAvailabilityRequest(username, password, version, platform, isMember, world));
    }

    void GetNotificationInfoDuringLogin()
    {
        // Unlike the other requests, this one also passes the current language.
        StartCoroutine(PLEngine.Instance.RetrieveNotificationRequest(username, password, version, platform, isMember, world, language));
    }
    void GetTextureOnWeb()
    {
        // Downloads the profile picture from PlayerData's URL with index 0, and hands the result
        // to a callback that does nothing with it.
        StartCoroutine(PLEngine.Instance.RetrievePictureRequest(PlayerData.Instance.ProfilePicURL, 0, IgnoreProfileTextureData));
    }

    /// <summary>
    /// Empty callback, so the downloaded data and index are discarded here.
    /// </summary>
    public void IgnoreProfileTextureData(WWW _www, int _index)
    {
    }
    #endregion
    #region Jobs
    /// <summary>
    /// Each Complete* handler only flips the flag that a LoadingPage wait loop polls, except the
    /// profile one, which also starts the picture download.
    /// </summary>
    void CompleteLoginRequest()
    {
        doneLoginRequest = true;
    }

    void CompleteButtonAvailabilityRequest()
    {
        doneButtonAvailabilityRequest = true;
    }

    void CompleteProfileRequest()
    {
        GetTextureOnWeb();
        doneProfileRequest = true;
    }

    void CompleteNotificationRequest()
    {
        doneNotificationRequest = true;
    }

    void CompleteSubmitScoreRequest()
    {
        doneSubmitScoreRequest = true;
    }
    #endregion

    #region Register Page
    /// <summary>
    /// Wires the register page. The day, month and year fields get validators that clamp each entry
    /// as it is submitted, and cancelling goes to User.
    /// </summary>
    void SetupRegisterPage()
    {
        Debug.Log("Setting up register page");
        Debug.Log("Setting up login page buttons");
        IOManager.Instance.SetButtonCallBack("RegisterPage_Confirm_Button", RegisterUser);
        IOManager.Instance.SetButtonCallBack("RegisterPage_Cancel_Button", User);
        IOManager.Instance.SetToggleCallBack("RegisterPage_Term_Toggle", AcceptTerm);
        IOManager.Instance.SetButtonCallBack("RegisterPage_Term_Button", ShowPrivacyPolicy);

        IOManager.Instance.SetInputFieldCallBack("RegisterPage_Day_TextField", CheckDay);
        IOManager.Instance.SetInputFieldCallBack("RegisterPage_Month_TextField", CheckMonth);
        IOManager.Instance.SetInputFieldCallBack("RegisterPage_Year_TextField", CheckYear);
    }

    /// <summary>
    /// The register button is enabled and drawn white only once the country list exists. Otherwise
    /// it is disabled and greyed, which keeps users off the register page until the dropdown can be
    /// filled.
    /// </summary>
    void CheckCountry()
    {
        if (CountryData.Instance.CountryList != null)
        {            
            PageManager.Instance.SetDropDownPanel();
            PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonRef.interactable = true;
            PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonGO.GetComponent<Image>().color = Color.white;
        }
        else
        {
            PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonRef.interactable = false;
            PageManager.Instance.GetButtonGameObject("User_Register_Button").buttonGO.GetComponent<Image>().color = Color.gray;
        }
    }

    /// <summary>
    /// Text that does not parse leaves day at 0 and is treated like an out-of-range value. Any day
    /// outside 1 to the month's length is replaced by the last day of the month, not by 1. For
    /// example, 31 with month 2 of 2001 becomes 28 and is written back to the field.
    /// DateTime.DaysInMonth needs month 1–12 and year 1–9999, so this depends on month and year
    /// already holding valid values.
    /// </summary>
    void CheckDay(string _text)
    {
        int.TryParse(_text, out day);

        if (day > DateTime.DaysInMonth(year, month) || day <= 0)
        {
            day = DateTime.DaysInMonth(year, month);
            PageManager.Instance.GetInputfieldGameObject("RegisterPage_Day_TextField").SetInputFieldString(day.ToString());
        }
    }

    /// <summary>
    /// Anything outside 1–12, including unparsable text that yields 0, becomes 12. The stored day
    /// is then rechecked against the new month's length, so day 31 followed by month 4 becomes 30.
    /// </summary>
    void CheckMonth(string _text)
    {
        int.TryParse(_text, out month);

        if (month > 12 || month <= 0)
        {
            month = 12;
            PageManager.Instance.GetInputfieldGameObject("RegisterPage_Month_TextField").SetInputFieldString(month.ToString());
        }

        CheckDay(day.ToString());
    }

    /// <summary>
    /// Accepts years from 1900 up to the current year minus 3. A year outside that range, whether
    /// too early or too late, is set to the upper limit. The day is then rechecked, because
    /// February's length depends on the year: day 29 with month 2 stays valid in 2000 but becomes
    /// 28 in 2001.
    /// </summary>
    void CheckYear(string _text)
    {
        int.TryParse(_text, out year);

        if (year > DateTime.Now.Year - 3 || year < 1900)
        {
            year = DateTime.Now.Year - 3;
            PageManager.Instance.GetInputfieldGameObject("RegisterPage_Year_TextField").SetInputFieldString(year.ToString());
        }

        CheckDay(day.ToString());
    }

    /// <summary>
    /// Gathers every registration field into the shared fields. If any field is empty or the terms
    /// toggle is off, it shows the matching missing-field texts and sends nothing. Otherwise it
    /// shows the loading wheel with no background and sends the register request. RetrySubmittion
    /// reuses these stored values, so it resends exactly what was entered here.
    /// </summary>
    void RegisterUser()
    {
        ResetRegisterMissingText();        

        username = IOManager.Instance.GetInputFieldDataString("RegisterPage_Username_TextField");
        password = IOManager.Instance.GetInputFieldDataString("RegisterPage_Password_TextField");
        nickname = IOManager.Instance.GetInputFieldDataString("RegisterPage_Nickname_TextField");
        mobile = IOManager.Instance.GetInputFieldDataString("RegisterPage_Mobile_TextField");
        email = IOManager.Instance.GetInputFieldDataString("RegisterPage_Email_TextField");
        // Built from the clamped integers without zero padding, for example 5-3-2001. Because of
        // that it is never empty, so the IsNullOrEmpty check on it below does not trigger.
        birthDate = day + "-" + month + "-" + year;
        acceptTerm = PageManager.Instance.GetToggleGameObject("RegisterPage_Term_Toggle").toggleRef.isOn;
        string countryName = PageManager.Instance.GetDropDownGameObject("RegisterPage_Country_DropDown").GetText();
        
        // The dropdown's display text is mapped through the country dictionary. An unknown name
        // leaves country with whatever value it held before.
        if (CountryData.Instance.CountryDictionary.ContainsKey(countryName))
        {
            country = CountryData.Instance.CountryDictionary[countryName];
        }

        if (string.IsNullOrEmpty(username) ||
            string.IsNullOrEmpty(password) ||
            string.IsNullOrEmpty(nickname) ||
            string.IsNullOrEmpty(mobile) ||
            string.IsNullOrEmpty(email) ||
            string.IsNullOrEmpty(birthDate) ||
            string.IsNullOrEmpty(country) ||
            !acceptTerm)
        {
            Debug.Log("Error (empty text field)");
            if (string.IsNullOrEmpty(username))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Username_Missing_Text").textGO.SetActive(true);
            }

            if (string.IsNullOrEmpty(password))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Password_Missing_Text").textGO.SetActive(true);
            }

            if (string.IsNullOrEmpty(nickname))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Nickname_Missing_Text").textGO.SetActive(true);
            }

            if (string.IsNullOrEmpty(mobile))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Mobile_Missing_Text").textGO.SetActive(true);
            }

            if (string.IsNullOrEmpty(email))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Email_Missing_Text").textGO.SetActive(true);
            }

            if (string.IsNullOrEmpty(country))
            {
                PageManager.Instance.GetTextGameObject("RegisterPage_Country_Missing_Text").textGO.SetActive(true);
            }
        }
        else
        {
            ToggleLoadingWheel(true, false, 0, 0);
            Debug.Log(birthDate);
            StartCoroutine(PLEngine.Instance.RegisterUserRequest(username, password, version, platform, isMember, world, nickname, mobile, email, birthDate, country));
        }
    }

    /// <summary>
    /// Runs when the success alert is dismissed. It moves to the user login page and refills the
    /// remembered username, so the new account can log in straight away.
    /// </summary>
    void RegisterSuccess()
    {
        HideDialog();
        SetCurrentPage(Page.LoginUser);
        ChangeScene("LoginAsUserPage");
        GetRememberUsername();
    }

    /// <summary>
    /// Clears any wheel or loading page and shows a success alert with RegisterSuccess as its
    /// callback. It also sets isMember to the string "False", so later requests go out as a
    /// non-member.
    /// </summary>
    void CompleteRegister()
    {
        ToggleLoadingWheel(false,false, 0, 0);
        Debug.Log("User Button Clicked");
        ShowAlertDialog("Register Successful", RegisterSuccess);
        TogglePopUpDialog(true);
        isMember = "False";
        ToggleLoadingPage(false);
    }

    /// <summary>
    /// Resends the register request with the values stored by the last RegisterUser call. Before
    /// doing so it hides the dialog, passes false to ToggleEventSystem and shows the loading wheel.
    /// </summary>
    void RetrySubmittion()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, 0, 0);
        StartCoroutine(PLEngine.Instance.RegisterUserRequest(username, password, version, platform, isMember, world, nickname, mobile, email, birthDate, country));
    }

    void BackToRegisterPage()
    {
        HideDialog();
    }

    /// <summary>
    /// Hides all seven registration warnings, including the birth-date one, which RegisterUser
    /// never shows.
    /// </summary>
    void ResetRegisterMissingText()
    {
        PageManager.Instance.GetTextGameObject("RegisterPage_Username_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_Password_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_Nickname_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_Mobile_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_Email_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_BirthDate_Missing_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("RegisterPage_Country_Missing_Text").textGO.SetActive(false);
    }
    #endregion

    #region Register

    /// <summary>
    /// Sets the page state before loading the scene, so handlers see Page.Register while it opens.
    /// </summary>
    void RegisterPage()
    {
        SetCurrentPage(Page.Register);
        ChangeScene("RegisterPage");
    }

    void AcceptTerm(bool _accept)
    {
        Debug.Log(_accept);
    }
    #endregion

    /// <summary>
    /// Opens the terms page in a web view. The link is a non-empty literal, so the check below
    /// always passes.
    /// </summary>
    public void ShowPrivacyPolicy()
    {
        Debug.Log("Show Policy");

        string policyLink = "http://www.mobile-game.example/TermsOfUse.html";
        

        if (policyLink != string.Empty)
        {
            //Open Web Browser
            EtceteraAndroid.showWebView(policyLink);
        }
    }

    #region Logout
    /// <summary>
    /// Asks for confirmation. Confirming calls LogoutUser and declining calls BackToProfilePage.
    /// </summary>
    void SetupLogoutPage()
    {
        ShowConfirmationDialog(TranslateManager.Instance.TranslateText("Do you really want to log out?"), LogoutUser, BackToProfilePage);
    }

    /// <summary>
    /// The logout request is started but not awaited. The menu changes at once, whatever the server
    /// replies.
    /// </summary>
    void LogoutUser()
    {
        //Logout local page
        //Send logout notification to server
        StartCoroutine(PLEngine.Instance.LogoutRequest(username, password, version, platform, isMember, world));
        BackToMainMenu();
    }
    #endregion    

    #region Profile Page

    /// <summary>
    /// Builds the profile page from PlayerData and InfoData after loading completes. Ranks and name
    /// are filled first. Membership then decides whether the member or non-member stock panel is
    /// visible. Stock amounts are written per grade, the notification button variant is chosen, the
    /// button callbacks are bound, and an interstitial ad is shown before the scene change.
    /// </summary>
    void SetupProfilePage()
    {
        // Resets the gameplay mode, so returning to the profile leaves no mode selected.
        gameplayMode = GameplayMode.None;
        SetCurrentPage(Page.Profile);
        SetButtonAvailability();
        Debug.Log("Setting up Ranking Data");
        PageManager.Instance.GetTextGameObject("Profile_Ranking_World_Text").SetText(PlayerData.Instance.Rank);
        PageManager.Instance.GetTextGameObject("Profile_Ranking_Tournament_Text").SetText(PlayerData.Instance.TournamentRank);

        Debug.Log("Setting up Player Profile");
        PageManager.Instance.GetTextGameObject("Profile_User_Name_Text").SetText(PlayerData.Instance.Name);
        PageManager.Instance.ChangeUserImage("Profile_User_ProfilePicture_Background_Image", PlayerData.Instance.ProfilePicURL);
        Debug.Log("Setting up stock data");
        #region stock
        // Exactly one of the two stock panels is visible. The More button appears only for
        // members.
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Background_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_TextBackground_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_Icon_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_TextBackground_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_Icon_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetTextGameObject("Profile_Stock_User_Coin_Text").textGO.SetActive(false);
            PageManager.Instance.GetTextGameObject("Profile_Stock_User_Gold_Text").textGO.SetActive(false);

            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Background_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_Icon_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_Icon_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Coin_Text").textGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Gem1_Text").textGO.SetActive(true);
            PageManager.Instance.GetButtonGameObject("Profile_Stock_More_Button").buttonGO.SetActive(true);
        }
        else
        {
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Background_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_Icon_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Coin_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_Icon_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("Profile_Stock_User_Gold_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("Profile_Stock_User_Coin_Text").textGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("Profile_Stock_User_Gold_Text").textGO.SetActive(true);

            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Background_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_TextBackground_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_Icon_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Coin_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_TextBackground_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_Icon_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("Profile_Stock_Vip_Gem1_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Coin_Text").textGO.SetActive(false);
            PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Gem1_Text").textGO.SetActive(false);
            PageManager.Instance.GetButtonGameObject("Profile_Stock_More_Button").buttonGO.SetActive(false);
        }

        // Each stock entry writes its amount to the text for its grade. Coin goes to the member or
        // non-member text depending on membership. Gem1 always writes to the member text and Gold
        // always to the non-member text, even when that panel is hidden. Gem2–Gem6 and unknown
        // grades are ignored, and a grade that appears twice keeps its last amount.
        for (int i = 0; i < PlayerData.Instance.PlayerStock.Count; i++)
        {
            switch (PlayerData.Instance.PlayerStock[i].grade)
            {
                case "Coin":
                    if (GetIsMember())
                    {
                        PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Coin_Text").SetText(PlayerData.Instance.PlayerStock[i].amount);
                    }
                    else
                    {
                        PageManager.Instance.GetTextGameObject("Profile_Stock_User_Coin_Text").SetText(PlayerData.Instance.PlayerStock[i].amount);
                    }
                    break;
                case "Gem1":                    
                    PageManager.Instance.GetTextGameObject("Profile_Stock_Vip_Gem1_Text").SetText(PlayerData.Instance.PlayerStock[i].amount);
                    break;
                case "Gem2":
                    break;
                case "Gem3":
                    break;
                case "Gem4":
                    break;
                case "Gem5":
                    break;
                case "Gem6":
                    break;
                case "Gold":
                    PageManager.Instance.GetTextGameObject("Profile_Stock_User_Gold_Text").SetText(PlayerData.Instance.PlayerStock[i].amount);
                    break;
                default:
                    break;
            }
        }
        #endregion

        Debug.Log("Setting up Profile Buttons");
        // Any notification switches to the active notification button. Both variants open the same
        // info page.
        if (InfoData.Instance.Notification.Count > 0)
        {
            PageManager.Instance.GetButtonGameObject("Profile_Notification_Button").buttonGO.SetActive(false);
            PageManager.Instance.GetButtonGameObject("Profile_NotificationActive_Button").buttonGO.SetActive(true);
        }
        else
        {
            PageManager.Instance.GetButtonGameObject("Profile_Notification_Button").buttonGO.SetActive(true);
            PageManager.Instance.GetButtonGameObject("Profile_NotificationActive_Button").buttonGO.SetActive(false);
        }

        IOManager.Instance.SetButtonCallBack("Profile_Play_Button", SetupPlayPage);
        IOManager.Instance.SetButtonCallBack("Profile_Logout_Button", SetupLogoutPage);
        IOManager.Instance.SetButtonCallBack("Profile_Notification_Button", SetupInfoPage);
        IOManager.Instance.SetButtonCallBack("Profile_NotificationActive_Button", SetupInfoPage);
        IOManager.Instance.SetButtonCallBack("Profile_Friends_Button", GetFriendList);
        IOManager.Instance.SetButtonCallBack("Profile_Ranking_Button", SetupRankPage);
        // The ad is requested before ChangeScene loads the profile page.
        PLAdvertManager.Instance.ShowAdmobInterstitialAd();
        ChangeScene("ProfilePage");
    }

    #endregion
}

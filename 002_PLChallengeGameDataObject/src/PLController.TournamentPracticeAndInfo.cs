/*
 * Drives the tournament, practice and info screens of the play menu by switching UI widgets on and
 * off through PageManager and binding buttons and toggles through IOManager. Screens backed by a
 * server request follow one pattern. A Get method records the current page, hides the screen's
 * widgets, disables input and shows the loading wheel, then starts a PLEngine coroutine with the
 * stored session fields. A Retry method hides the dialog and sends the same request again. A Setup
 * method removes the wheel, re-enables input, shows the widgets, resets them to placeholders and
 * fills them from GameData or InfoData. Fields such as gameID, notificationType, notificationID
 * and notificationRowNumber carry state between these calls. A separate coroutine measures real
 * elapsed play time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public partial class PLController : MonoBehaviour
{
    #region Tournament Page

    /// <summary>
    /// Fills the tournament panel from GameData.Instance.TournamentData once the loading state is
    /// no longer needed. The order matters: widgets are reset to placeholders first, then
    /// populated, and CheckTournament runs last so its closed-state greying is not undone by
    /// ClearTournamentDetails.
    /// </summary>
    private void SetupTournamentPage()
    {
        // Hides the loading wheel and restores input, reversing the loading state.
        ToggleLoadingWheel(false, false, 0, 0);
        ToggleEventSystem(true);
        // Resets text to "-" and makes the Play button interactable and white again, so a field
        // with empty data keeps its placeholder.
        ClearTournamentDetails();

        // Members see gem icons for both prize pool and fee, and everyone else sees coin icons.
        // Each branch leaves exactly one icon of each pair active.
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Coin_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Gem_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Coin_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Gem_Image").imageGO.SetActive(true);
        }
        else
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Coin_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Gem_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Coin_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Gem_Image").imageGO.SetActive(false);
        }

        PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_PrizePool_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Rank_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Fee_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Image").imageGO.SetActive(true);

        // In Chinese the Status value is left out and only Period is shown; Period "5" gives "(
        // 倒数5 天 )". The font is swapped to the entry of fontType indexed by SelectLanguage()
        // before the text is set. Otherwise Status "Open" with Period "5" gives "Open( 5 days to
        // go )".
        if (TranslateManager.Instance.GetSelectedLanguage() == TranslateManager.Language.Chinese)
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").textRef.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];
            PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").SetText("( 倒数" + GameData.Instance.TournamentData.Period + " 天 )");
        }
        else
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").SetText(GameData.Instance.TournamentData.Status + "( " + GameData.Instance.TournamentData.Period + " days to go )");
        }

        // A null or empty prize pool or rank leaves the "-" placeholder written by
        // ClearTournamentDetails.
        if (!string.IsNullOrEmpty(GameData.Instance.TournamentData.PrizePoolAmount))
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_PrizePool_Text").SetText(GameData.Instance.TournamentData.PrizePoolAmount);
        }
        if (!string.IsNullOrEmpty(GameData.Instance.TournamentData.PlayerRank))
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Rank_Text").SetText(GameData.Instance.TournamentData.PlayerRank);
        }
        // The fee text has no empty check and is always taken from GemAmount, whichever currency
        // icon is showing.
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Fee_Text").SetText(GameData.Instance.TournamentData.GemAmount);

        CheckTournament();
    }

    /// <summary>
    /// Enables play only when Status equals "Open", ignoring case, so "OPEN" or "open" also
    /// qualify. In any other status the button is made non-interactable and tinted grey. The
    /// callback is left as it was in that branch.
    /// </summary>
    private void CheckTournament()
    {
        if (string.Equals(GameData.Instance.TournamentData.Status, "Open", StringComparison.OrdinalIgnoreCase))
        {
            IOManager.Instance.SetButtonCallBack("PlayMenu_Tournament_Play_Button", StartGame);
        }
        else
        {
            // Disabling interaction and greying the button are separate steps.
            // ClearTournamentDetails restores both on the next setup.
            PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonRef.interactable = false;
            PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonGO.GetComponent<Image>().color = Color.gray;
        }
    }

    /// <summary>
    /// Writes "-" into the four tournament texts and restores the Play button's interactable state
    /// and white tint. Without this, a tournament that was closed on one visit would stay greyed
    /// out after it reopens.
    /// </summary>
    private void ClearTournamentDetails()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_PrizePool_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Rank_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Fee_Text").SetText("-");
        
        PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonRef.interactable = true;
        PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonGO.GetComponent<Image>().color = Color.white;
    }

    #endregion

    #region Practice Page

    /// <summary>
    /// Starts loading the practice screen. It switches gameplayMode to Practice and records the
    /// current page, then hides every practice widget. It then blocks input and shows the wheel at
    /// the play-page position before requesting practice details.
    /// </summary>
    private void GetPracticeDetails()
    {
        gameplayMode = GameplayMode.Practice;
        SetCurrentPage(Page.Practice);
        // Practice always requests gameID "0". RetryGetPracticeDetails sets the same value again,
        // so a retry sends "0" even if gameID changed in between.
        gameID = "0";

        PageManager.Instance.GetButtonGameObject("PlayMenu_Practice_Play_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_PlayTime_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_ResetTime_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_TextBackground_Image").imageGO.SetActive(false);
        // Input stays disabled until SetupPracticePage calls ToggleEventSystem(true).
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrievePracticeDetailsRequest(username, password, version, platform, isMember, world, gameID));
    }

    /// <summary>
    /// Re-sends the practice request after an error dialog. Mode, page and widget hiding are not
    /// repeated, so it depends on GetPracticeDetails having already run.
    /// </summary>
    private void RetryGetPracticeDetails()
    {
        gameID = "0";
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrievePracticeDetailsRequest(username, password, version, platform, isMember, world, gameID));
    }

    /// <summary>
    /// Shows the practice widgets and fills remaining play time, reset time and qualification
    /// status from GameData.Instance.PracticeData. It then binds the Play button to StartGame
    /// without any status check, unlike the tournament page.
    /// </summary>
    private void SetupPracticePage()
    {
        // Stays 0 when RemainingPlayTime cannot be parsed, because TryParse writes 0 on failure.
        // An unparsable value is therefore reported as Qualified below.
        double remainingPlayTimeInSeconds = 0;

        ToggleLoadingWheel(false, false, 0, 0);
        ToggleEventSystem(true);
        ClearPracticeDetails();
        PageManager.Instance.GetButtonGameObject("PlayMenu_Practice_Play_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_PlayTime_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_ResetTime_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_Qualified_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_PlayTime_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_Practice_ResetTime_TextBackground_Image").imageGO.SetActive(true);

        // A string such as "125" becomes "2 : 5". When parsing fails the text keeps its "-"
        // placeholder.
        if (double.TryParse(GameData.Instance.PracticeData.RemainingPlayTime, out remainingPlayTimeInSeconds))
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Practice_PlayTime_Text").SetText(ConvertSecondsToMinuteAndSeconds(remainingPlayTimeInSeconds));
        }

        // Hours and minutes are joined as raw strings without padding. Hours "3" and minutes "7"
        // show as "3 : 7".
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_ResetTime_Text").SetText(GameData.Instance.PracticeData.RemainingHours + " : " + GameData.Instance.PracticeData.RemainingMinutes);

        // Zero, negative or unparsable remaining time counts as Qualified and is shown in green.
        // Any positive value is Not Qualified and shown in red. Both labels go through
        // TranslateText.
        if (remainingPlayTimeInSeconds <= 0)
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").SetText(TranslateManager.Instance.TranslateText("Qualified"));
            PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").SetTextColor(Color.green);
        }
        else
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").SetText(TranslateManager.Instance.TranslateText("Not Qualified"));
            PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").SetTextColor(Color.red);
        }

        IOManager.Instance.SetButtonCallBack("PlayMenu_Practice_Play_Button", StartGame);
    }

    /// <summary>
    /// Resets only the three practice texts. Widget visibility and the Play button callback are
    /// handled by the callers.
    /// </summary>
    private void ClearPracticeDetails()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_Qualified_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_PlayTime_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_Practice_ResetTime_Text").SetText("-");
    }

    #endregion

    #region Play Timer

    /// <summary>
    /// Measures play time until isPlaying is set false elsewhere, yielding once per frame.
    /// Time.realtimeSinceStartup is unaffected by Time.timeScale, so playTimer is real seconds
    /// since this coroutine started, not scaled game time. Starting it again resets playTimer to 0.
    /// </summary>
    private IEnumerator StartPlayTimer()
    {
        isPlaying = true;
        playTimer = 0.0f;

        float start = Time.realtimeSinceStartup;

        while (isPlaying)
        {
            // The log line runs before playTimer is updated, so each line prints the previous
            // frame's value, floored. The first line prints 0.
            Debug.Log("PlayTime: " + Convert.ToString(Math.Floor(playTimer)));
            playTimer = Time.realtimeSinceStartup - start;
            yield return null;
        }
    }

    /// <summary>
    /// Splits a second count into whole minutes and leftover seconds without zero padding. For
    /// example, 125.7 gives minuteValue 2.095 and minute 2, which is 120 seconds. Then floor(125.7)
    /// minus 120 leaves 5, and the result is "2 : 5". Negative input floors toward negative
    /// infinity, so -30 gives "-1 : 30".
    /// </summary>
    private string ConvertSecondsToMinuteAndSeconds(double _seconds)
    {
        double minuteValue = _seconds / 60;
        int minute = (int)Math.Floor(minuteValue);
        int convertedSecondsToMinutes = minute * 60;
        int seconds = (int)Math.Floor(_seconds) - convertedSecondsToMinutes;
        return Convert.ToString(minute) + " : " + Convert.ToString(seconds);
    }

    #endregion

    #region Info Page

    /// <summary>
    /// Opens the info area on the notification tab. It loads the Info_Notification scene and sets
    /// the notification toggle on. It binds all three tab toggles to ChangeInfoPage and the back
    /// button to BackToProfilePage. It then requests the notification list directly rather than
    /// through ChangeInfoPage.
    /// </summary>
    private void SetupInfoPage()
    {
        ChangeScene("Info_Notification");
        PageManager.Instance.GetToggleGameObject("Info_Notification_Toggle").toggleRef.isOn = true;
        IOManager.Instance.SetToggleCallBack("Info_Notification_Toggle", ChangeInfoPage);
        IOManager.Instance.SetToggleCallBack("Info_News_Toggle", ChangeInfoPage);
        IOManager.Instance.SetToggleCallBack("Info_History_Toggle", ChangeInfoPage);
        IOManager.Instance.SetButtonCallBack("Info_Back_Button", BackToProfilePage);
        GetNotificationList();
    }

    /// <summary>
    /// Receives the new value from whichever tab toggle changed and acts only when it becomes true,
    /// so a toggle turning off does nothing. The toggles are checked in a fixed order:
    /// notification, news, then history. The first one found on picks the scene and the list
    /// request.
    /// </summary>
    private void ChangeInfoPage(bool _active)
    {
        if(_active)
        {
            if (PageManager.Instance.GetToggleGameObject("Info_Notification_Toggle").toggleRef.isOn)
            {
                ChangeScene("Info_Notification");
                GetNotificationList();
            }
            else if (PageManager.Instance.GetToggleGameObject("Info_News_Toggle").toggleRef.isOn)
            {
                ChangeScene("Info_News");
                GetNewsList();
            }
            else if (PageManager.Instance.GetToggleGameObject("Info_History_Toggle").toggleRef.isOn)
            {
                ChangeScene("Info_History");
                GetHistoryList();
            }
        }
    }

    #endregion

    #region Info Page Notification
    /// <summary>
    /// Starts loading the notification list. It records the page, hides the pager, index text and
    /// all three rows with their backgrounds and four type icons each, then shows the wheel at the
    /// info-page position. It blocks input and requests notifications in the stored language.
    /// </summary>
    private void GetNotificationList()
    {
        SetCurrentPage(Page.Notification);
        PageManager.Instance.GetButtonGameObject("Info_Notification_Previous_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_Notification_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_Notification_IndexPage_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_Notification_1_Description_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_Notification_2_Description_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_Notification_3_Description_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_IndexPage_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_Tournament_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_Tournament_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_Tournament_Icon_Image").imageGO.SetActive(false);
        ToggleLoadingWheel(true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
        ToggleEventSystem(false);
        StartCoroutine(PLEngine.Instance.RetrieveNotificationRequest(username, password, version, platform, isMember, world, language));
    }

    /// <summary>
    /// Re-sends the notification list request after an error dialog without hiding widgets again.
    /// </summary>
    private void RetryGetNotificationList()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrieveNotificationRequest(username, password, version, platform, isMember, world, language));
    }

    /// <summary>
    /// Opens the notification shown on screen row _row. The row buttons pass 1, 2 or 3, so _row is
    /// decremented to a 0-based index into notificationRowNumber. That list maps screen rows to
    /// indexes in InfoData.Instance.Notification; for example, row 2 uses notificationRowNumber[1].
    /// The row needs an entry there, and ClearNotificationListData empties the list.
    /// </summary>
    private void GetNotificationData(int _row)
    {
        SetCurrentPage(Page.NotificationData);
        _row--;
        // Type and ID are kept in fields because RetryGetNotificationData resends notificationID
        // and SetupNotificationDataPage dispatches on notificationType.
        notificationType = InfoData.Instance.Notification[notificationRowNumber[_row]].Type;
        notificationID = InfoData.Instance.Notification[notificationRowNumber[_row]].ID;
        // The whole page is hidden instead of individual widgets, and the wheel goes to position
        // 0,0. Input is not disabled here, unlike the list requests.
        PageManager.Instance.HidePage();
        ToggleLoadingWheel(true, false, 0, 0);
        StartCoroutine(PLEngine.Instance.RetrieveNotificationDataRequest(username, password, version, platform, isMember, world, notificationID));
    }

    /// <summary>
    /// Repeats the detail request for the notificationID stored by GetNotificationData.
    /// </summary>
    private void RetryGetNotificationData()
    {
        HideDialog();
        ToggleLoadingWheel(true, false, 0, 0);
        StartCoroutine(PLEngine.Instance.RetrieveNotificationDataRequest(username, password, version, platform, isMember, world, notificationID));
    }

    /// <summary>
    /// Shows the notification list widgets and clears rows and icons. It binds Previous and Next
    /// with the Notification list id and the three row buttons with rows 1 to 3, 1-based as
    /// GetNotificationData expects.
    /// </summary>
    private void SetupNotificationPage()
    {
        ToggleLoadingWheel(false, false, 0, 0);
        ToggleEventSystem(true);
        PageManager.Instance.GetButtonGameObject("Info_Notification_Previous_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("Info_Notification_Next_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_Notification_IndexPage_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_Notification_1_Description_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_Notification_2_Description_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_Notification_3_Description_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_Notification_IndexPage_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_Notification_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_TextBackground_Image").imageGO.SetActive(true);
        ClearNotificationListData();
        IOManager.Instance.SetButtonCallBack("Info_Notification_Previous_Button", PreviousList, (int)ListPage.Notification);
        IOManager.Instance.SetButtonCallBack("Info_Notification_Next_Button", NextList, (int)ListPage.Notification);
        IOManager.Instance.SetButtonCallBack("Info_Notification_1_Description_Button", GetNotificationData, 1);
        IOManager.Instance.SetButtonCallBack("Info_Notification_2_Description_Button", GetNotificationData, 2);
        IOManager.Instance.SetButtonCallBack("Info_Notification_3_Description_Button", GetNotificationData, 3);

        // If the notification data is null, the page counters keep their old values and no rows
        // are filled. Otherwise the count and page total are recomputed from
        // numberOfNotificationPerPage. The current page is reset to 0 before NextList fills the
        // first page.
        if (InfoData.Instance.Notification != null)
        {
            notificationCount = InfoData.Instance.Notification.Count;
            maxNotificationPages = GetNumberOfPages(notificationCount, numberOfNotificationPerPage);
            currentNotificationPage = 0;
            NextList((int)ListPage.Notification);
        }
    }

    /// <summary>
    /// Chooses the detail screen for the notificationType stored by GetNotificationData. Matching
    /// is exact and case-sensitive. An unrecognised type only hides the wheel and opens no screen.
    /// Each result page receives 0 as its argument.
    /// </summary>
    private void SetupNotificationDataPage()
    {
        ToggleLoadingWheel(false, false, 0, 0);
        Debug.Log(notificationType);
        switch (notificationType)
        {
            case "FriendRequest":
                SetupFriendRequestProfilePage();
                break;
            case "QuickMatch":
                SetupQuickMatchResultPage(0);
                break;
            case "GroupChallenge":
                SetupGroupChallengeResultPage(0);
                break;
            case "Tournament":
                SetupTournamentResultPage(0);
                break;
        }
    }

    /// <summary>
    /// Shows the icon for a notification's type on a 0-based screen row (0 to 2), unlike the
    /// 1-based rows of GetNotificationData. Rows outside 0 to 2 and unknown types show no icon.
    /// Only one icon per row appears because ClearNotificationListData hides all twelve first.
    /// </summary>
    private void CheckNotificationType(NotificationData _notification, int _row)
    {
        switch (_notification.Type)
        {
            case "FriendRequest":
                if (_row == 0)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_1_Friend_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 1)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_2_Friend_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 2)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_3_Friend_Icon_Image").imageGO.SetActive(true);
                }
                break;
            case "QuickMatch":
                if (_row == 0)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_1_QuickMatch_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 1)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_2_QuickMatch_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 2)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_3_QuickMatch_Icon_Image").imageGO.SetActive(true);
                }
                break;
            case "GroupChallenge":
                if (_row == 0)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_1_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 1)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_2_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 2)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_3_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                }
                break;
            case "Tournament":
                if (_row == 0)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_1_Tournament_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 1)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_2_Tournament_Icon_Image").imageGO.SetActive(true);
                }
                else if (_row == 2)
                {
                    PageManager.Instance.GetImageGameObject("Info_Notification_3_Tournament_Icon_Image").imageGO.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Resets every notification row. It hides the three description buttons and all four type
    /// icons per row, shows "-" as the page index and empties the descriptions. It also clears the
    /// row-to-notification mapping, so GetNotificationData cannot resolve any row until the mapping
    /// is filled again.
    /// </summary>
    private void ClearNotificationListData()
    {
        PageManager.Instance.GetButtonGameObject("Info_Notification_1_Description_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_Notification_2_Description_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_Notification_3_Description_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_1_Tournament_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_2_Tournament_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_Notification_3_Tournament_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_Notification_IndexPage_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("Info_Notification_1_Description_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_Notification_2_Description_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_Notification_3_Description_Text").SetText(string.Empty);
        if (notificationRowNumber.Count > 0)
        {
            notificationRowNumber.Clear();
        }
    }
    #endregion

    #region Info Page News

    /// <summary>
    /// Starts loading the news list. It records the page, hides the pager, index, title and
    /// description widgets with their backgrounds, shows the wheel and blocks input, then requests
    /// news in the stored language.
    /// </summary>
    private void GetNewsList()
    {
        SetCurrentPage(Page.News);
        PageManager.Instance.GetButtonGameObject("Info_News_Previous_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_News_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_News_IndexPage_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Description_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_News_IndexPage_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_News_Title_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Description_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Description_TextBackground_Image").imageGO.SetActive(false);
        ToggleLoadingWheel(true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
        ToggleEventSystem(false);
        StartCoroutine(PLEngine.Instance.RetrieveNewsRequest(username, password, version, platform, isMember, world, language));
    }

    /// <summary>
    /// Re-sends the news request after an error dialog without hiding widgets again.
    /// </summary>
    private void RetryGetNewsList()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrieveNewsRequest(username, password, version, platform, isMember, world, language));
    }

    /// <summary>
    /// Shows the news widgets and clears their text, then binds Previous and Next with the News
    /// list id. News has no per-row buttons. When News data is present, it recomputes the count and
    /// page total from numberOfNewsPerPage, resets the page to 0 and lets NextList show the first
    /// page.
    /// </summary>
    private void SetupNewsPage()
    {
        ToggleLoadingWheel(false, false, 0, 0);
        ToggleEventSystem(true);
        PageManager.Instance.GetButtonGameObject("Info_News_Previous_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("Info_News_Next_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_News_IndexPage_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Description_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_News_IndexPage_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_News_Title_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Description_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("Info_News_Title_Description_TextBackground_Image").imageGO.SetActive(true);
        ClearNewsListData();
        IOManager.Instance.SetButtonCallBack("Info_News_Previous_Button", PreviousList, (int)ListPage.News);
        IOManager.Instance.SetButtonCallBack("Info_News_Next_Button", NextList, (int)ListPage.News);

        if (InfoData.Instance.News != null)
        {
            newsCount = InfoData.Instance.News.Count;
            maxNewsPages = GetNumberOfPages(newsCount, numberOfNewsPerPage);
            currentNewsPage = 0;
            NextList((int)ListPage.News);
        }
    }

    /// <summary>
    /// Empties the page index, title and description texts. The news index is cleared to an empty
    /// string, unlike the "-" used for notifications.
    /// </summary>
    private void ClearNewsListData()
    {
        PageManager.Instance.GetTextGameObject("Info_News_IndexPage_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_News_Title_Description_Text").SetText(string.Empty);
    }
    #endregion
}

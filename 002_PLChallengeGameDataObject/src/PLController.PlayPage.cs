/*
 * Drives control availability on the profile page and the play menu's quick match, group
 * challenge, tournament and practice modes. SetButtonAvailability disables controls whose flag is
 * "0" and stores in playButtonAvailabilityCheck which mode toggle SetupPlayPage turns on first.
 * SetupPlayPage wires the mode toggles to ChangePlayPage, which opens the scene of the first
 * toggle found on and calls that mode's loading method. Each loading method hides the mode's
 * widgets, shows the loading wheel, blocks input and starts a PLEngine request coroutine.
 * SetupQuickMatchPage and SetupGroupChallengePage reverse this and fill the widgets, and each
 * Retry method hides the dialog and resends the same request.
 */
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;


using System;


public partial class PLController : MonoBehaviour
{
    #region Profile Page

    /// <summary>
    /// Reads each availability flag from ButtonAvailablityData and makes the matching profile
    /// button or menu toggle non-interactable when the flag is "0". It only disables and never
    /// re-enables, so a control turned off by an earlier call stays off. It also picks the fallback
    /// play mode through toggleIsOff and playButtonAvailabilityCheck, which SetupPlayPage reads.
    /// </summary>
    void SetButtonAvailability()
    {
        string availablePlayPage = ButtonAvailablityData.Instance.Play;
        // Only the exact string "0" disables a control. Any other value, including null, leaves
        // the control as it is, because the static string.Equals returns false for null rather
        // than throwing.
        if (string.Equals(availablePlayPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetButtonGameObject("Profile_Play_Button").buttonRef.interactable = false;
        }
        // The quick match, group challenge and tournament checks form a chain. toggleIsOff stays
        // true only while every mode checked so far is disabled, and each disabled mode in the
        // chain moves the default to the next one. Quick match off picks 2 (group challenge),
        // group challenge also off picks 3 (tournament), and tournament also off picks 1
        // (practice).
        string availableQuickMatchPage = ButtonAvailablityData.Instance.PlayQuickMatch;
        if (string.Equals(availableQuickMatchPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("PlayMenu_QuickMatch_Toggle").toggleRef.interactable = false;
            toggleIsOff = true;
            if (toggleIsOff)
            {
                playButtonAvailabilityCheck = 2;
            }
        }
        else
        {
            // When quick match is available the chain ends here. playButtonAvailabilityCheck then
            // keeps whatever value it already had, because this method sets it only on the
            // disabled branches.
            toggleIsOff = false;
        }
        string availableGroupChallengePage = ButtonAvailablityData.Instance.PlayGroupChallenge;
        if (string.Equals(availableGroupChallengePage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("PlayMenu_GroupChallenge_Toggle").toggleRef.interactable = false;
            // toggleIsOff is still true here only if quick match was disabled too. For example,
            // QuickMatch "0" and GroupChallenge "0" move the default from 2 to 3, the tournament
            // toggle.
            if (toggleIsOff)
            {
                playButtonAvailabilityCheck = 3;
            }
        }
        else
        {
            // An available group challenge ends the chain. With QuickMatch "0", GroupChallenge "1"
            // and Tournament "0", the default stays 2 and the group challenge toggle is turned on
            // even though tournament is disabled.
            toggleIsOff = false;
        }
        string availableTournamentPage = ButtonAvailablityData.Instance.PlayTournament;
        if (string.Equals(availableTournamentPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("PlayMenu_Tournament_Toggle").toggleRef.interactable = false;
            if (toggleIsOff)
            {
                // With quick match, group challenge and tournament all "0", the default falls
                // through to 1, the practice toggle.
                playButtonAvailabilityCheck = 1;
            }
        }
        else
        {
            toggleIsOff = false;
        }
        // Practice is outside the chain. Disabling it does not change playButtonAvailabilityCheck,
        // so if all four modes are "0" the practice toggle is still chosen as the default.
        string availablePracticePage = ButtonAvailablityData.Instance.PlayPractice;
        if (string.Equals(availablePracticePage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("PlayMenu_Practice_Toggle").toggleRef.interactable = false;
        }
        string availableFriendsPage = ButtonAvailablityData.Instance.Friend;
        if (string.Equals(availableFriendsPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetButtonGameObject("Profile_Friends_Button").buttonRef.interactable = false;
        }
        string availableRankPage = ButtonAvailablityData.Instance.RankPage;
        if (string.Equals(availableRankPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetButtonGameObject("Profile_Ranking_Button").buttonRef.interactable = false;
        }

        // Both the plain and the active notification buttons on the profile page depend on the
        // ControlCenter flag, so one "0" disables both.
        string availableControlCenterPage = ButtonAvailablityData.Instance.ControlCenter;
        if (string.Equals(availableControlCenterPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetButtonGameObject("Profile_Notification_Button").buttonRef.interactable = false;
            PageManager.Instance.GetButtonGameObject("Profile_NotificationActive_Button").buttonRef.interactable = false;
        }
        string availableNotificationPage = ButtonAvailablityData.Instance.Notification;
        if (string.Equals(availableNotificationPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("Info_Notification_Toggle").toggleRef.interactable = false;
        }
        string availableNewsPage = ButtonAvailablityData.Instance.News;
        if (string.Equals(availableNewsPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("Info_News_Toggle").toggleRef.interactable = false;
        }
        string availableHistoryPage = ButtonAvailablityData.Instance.History;
        if(string.Equals(availableHistoryPage, "0", StringComparison.OrdinalIgnoreCase))
        {
            PageManager.Instance.GetToggleGameObject("Info_History_Toggle").toggleRef.interactable = false;
        }

    }

    #endregion

    #region Play Page
    /// <summary>
    /// Enters the play menu in this order: loads the practice scene, fills the currency display,
    /// switches on the default mode toggle chosen by SetButtonAvailability, registers the toggle
    /// and back callbacks, then loads whichever mode is on.
    /// </summary>
    void SetupPlayPage()
    {
        // The practice scene is opened first in every case. ChangePlayPage at the end replaces it
        // whenever a toggle other than practice is on.
        ChangeScene("PlayMenu_Practice");
        // Members see the Gem1 icon and balance in the slot named for gold, while non-members see
        // gold there. The coin balance is shown in both cases.
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_Stock_Gold_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_Stock_Gem1_IconText_Image").imageGO.SetActive(true);
            SetPlayerStock("Coin", "PlayMenu_Stock_Coin_Text");
            SetPlayerStock("Gem1", "PlayMenu_Stock_Gold_Text");
        } else
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_Stock_Gold_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_Stock_Gem1_IconText_Image").imageGO.SetActive(false);
            SetPlayerStock("Coin", "PlayMenu_Stock_Coin_Text");
            SetPlayerStock("Gold", "PlayMenu_Stock_Gold_Text");
        }

        // Values 1 to 4 select practice, group challenge, tournament and quick match. Any other
        // value switches on no toggle, so ChangePlayPage acts on whichever toggle is already on.
        // SetButtonAvailability never assigns 4.
        switch(playButtonAvailabilityCheck)
        {
            case 1:
                PageManager.Instance.GetToggleGameObject("PlayMenu_Practice_Toggle").toggleRef.isOn = true;
                break;

            case 2:
                PageManager.Instance.GetToggleGameObject("PlayMenu_GroupChallenge_Toggle").toggleRef.isOn = true;
                break;

            case 3:
                PageManager.Instance.GetToggleGameObject("PlayMenu_Tournament_Toggle").toggleRef.isOn = true;
                break;

            case 4:
                PageManager.Instance.GetToggleGameObject("PlayMenu_QuickMatch_Toggle").toggleRef.isOn = true;
                break;
        }

        // All four toggles share ChangePlayPage, which re-reads every toggle instead of using the
        // one that fired. The back button returns to the profile page.
        IOManager.Instance.SetToggleCallBack("PlayMenu_QuickMatch_Toggle", ChangePlayPage);
        IOManager.Instance.SetToggleCallBack("PlayMenu_GroupChallenge_Toggle", ChangePlayPage);
        IOManager.Instance.SetToggleCallBack("PlayMenu_Tournament_Toggle", ChangePlayPage);
        IOManager.Instance.SetToggleCallBack("PlayMenu_Practice_Toggle", ChangePlayPage);
        IOManager.Instance.SetButtonCallBack("PlayMenu_Back_Button", BackToProfilePage);

        // Called directly so that the selected mode loads even though no toggle changes after the
        // callbacks are registered.
        ChangePlayPage(true);
    }

    /// <summary>
    /// Opens the scene for the first mode toggle found on and starts that mode's loading. Toggles
    /// are checked in the order quick match, group challenge, tournament, practice. Nothing happens
    /// when _active is false or when no toggle is on.
    /// </summary>
    void ChangePlayPage(bool _active)
    {
        if (_active)
        {
            if (PageManager.Instance.GetToggleGameObject("PlayMenu_QuickMatch_Toggle").toggleRef.isOn)
            {
                ChangeScene("PlayMenu_QuickMatch");
                GetQuickMatchDetails();
            } else if (PageManager.Instance.GetToggleGameObject("PlayMenu_GroupChallenge_Toggle").toggleRef.isOn)
            {
                ChangeScene("PlayMenu_GroupChallenge");
                GetGroupChallengeList();
            } else if (PageManager.Instance.GetToggleGameObject("PlayMenu_Tournament_Toggle").toggleRef.isOn)
            {
                ChangeScene("PlayMenu_Tournament");
                GetTournamentDetails();
            } else if (PageManager.Instance.GetToggleGameObject("PlayMenu_Practice_Toggle").toggleRef.isOn)
            {
                ChangeScene("PlayMenu_Practice");
                GetPracticeDetails();
            }
        }
    }

    #region Play Quick Match

    /// <summary>
    /// Puts the quick match panel into its loading state: hides the bet arrows, play button, bet
    /// text and their images, shows the loading wheel, blocks input and requests the quick match
    /// details. Unlike the group challenge and tournament loaders, it does not set gameplayMode or
    /// the current page; SetupQuickMatchPage does that.
    /// </summary>
    void GetQuickMatchDetails()
    {
        // Inactivate text
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Room_Previous_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Room_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Play_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Coin_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Gem1_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_TextBackground_Image").imageGO.SetActive(false);

        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);

        // Input stays disabled until something calls ToggleEventSystem(true), as
        // SetupQuickMatchPage does, so nothing can be pressed while the request is pending.
        ToggleEventSystem(false);

        // The request runs as a coroutine on this MonoBehaviour, so it stops if this GameObject is
        // deactivated or destroyed. It sends the same credential and world fields as the retry.
        StartCoroutine(PLEngine.Instance.RetrieveQuickMatchDetailsRequest(username, password, version, platform, isMember, world));
    }

    /// <summary>
    /// Resends the same quick match request after hiding the dialog. The widgets hidden by
    /// GetQuickMatchDetails are not touched again, so they stay hidden from the first attempt.
    /// </summary>
    void RetryGetQuickMatchDetails()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrieveQuickMatchDetailsRequest(username, password, version, platform, isMember, world));
    }

    /// <summary>
    /// Leaves the loading state and shows the quick match panel. It records QuickMatch as the
    /// gameplay mode and page, restores input, shows the currency icon for the membership, reveals
    /// the bet controls, wires the arrows and play button, and starts the bet at MinBet.
    /// </summary>
    void SetupQuickMatchPage()
    {
        gameplayMode = GameplayMode.QuickMatch;
        SetCurrentPage(Page.QuickMatch);
        ToggleLoadingWheel(false, false, 0f, 0f);
        ToggleEventSystem(true);
        // Resetting first puts "-" in the bet text and "0" in quickMatchBet; the minimum bet set
        // below overwrites both.
        ClearQuickMatchDetails();

        // Show appropriate image
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Coin_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Gem1_IconText_Image").imageGO.SetActive(true);
        } else
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Coin_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Gem1_IconText_Image").imageGO.SetActive(false);
        }

        // Activate all text
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Room_Previous_Button").buttonGO.SetActive(true);
        // The coin and Gem1 icons are left out of this block so the membership choice made above
        // stands.
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Room_Next_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("PlayMenu_QuickMatch_Play_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_QuickMatch_TextBackground_Image").imageGO.SetActive(true);

        // Next raises the bet and previous lowers it by BetInterval. Both read and update
        // quickMatchBet.
        IOManager.Instance.SetButtonCallBack("PlayMenu_QuickMatch_Room_Next_Button", IncreaseQuickMatchBet);
        IOManager.Instance.SetButtonCallBack("PlayMenu_QuickMatch_Room_Previous_Button", DecreaseQuickMatchBet);
        IOManager.Instance.SetButtonCallBack("PlayMenu_QuickMatch_Play_Button", StartGame);

        // Logs whether the quick match toggle is interactable and has no effect on the page.
        Debug.Log(PageManager.Instance.GetToggleGameObject("PlayMenu_QuickMatch_Toggle").toggleRef.interactable);
        // Set text to minimum
        PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").SetText(GameData.Instance.QuickMatchData.MinBet);
        // quickMatchBet is copied from the label just set, so it holds the MinBet string as given.
        // If MinBet is not a whole number, the arrow handlers do nothing because their parse of
        // quickMatchBet fails.
        quickMatchBet = PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").textRef.text;
    }

    /// <summary>
    /// Raises the bet by one BetInterval step as long as the result does not exceed MaxBet, and
    /// updates the label and quickMatchBet together. The current bet is read from quickMatchBet,
    /// not from the label.
    /// </summary>
    void IncreaseQuickMatchBet()
    {
        int currentBet;
        // The current bet and the three limits are all parsed from strings. If any parse fails,
        // the press is ignored and nothing changes.
        if (!int.TryParse(quickMatchBet, out currentBet))
        {
            return;
        }

        int maxBet;
        if (!int.TryParse(GameData.Instance.QuickMatchData.MaxBet, out maxBet))
        {
            return;
        }

        int minBet;
        if (!int.TryParse(GameData.Instance.QuickMatchData.MinBet, out minBet))
        {
            return;
        }

        int betInterval;
        if (!int.TryParse(GameData.Instance.QuickMatchData.BetInterval, out betInterval))
        {
            return;
        }

        int increasedBet = currentBet + betInterval;

        // The step is taken only if it stays within the maximum, with no clamping. With MaxBet 500
        // and BetInterval 100, 400 becomes 500, but 450 stays 450 because 550 is over the limit.
        if (increasedBet <= maxBet)
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").SetText(Convert.ToString(increasedBet));
            // The label and quickMatchBet get the same value, so the next press steps from the
            // value on screen.
            quickMatchBet = Convert.ToString(increasedBet);
        }
    }

    /// <summary>
    /// Mirror of IncreaseQuickMatchBet: lowers the bet by one BetInterval step if the result is not
    /// below MinBet, and ignores the press if any value fails to parse.
    /// </summary>
    void DecreaseQuickMatchBet()
    {
        int currentBet;
        if (!int.TryParse(quickMatchBet, out currentBet))
        {
            return;
        }

        int maxBet;
        if (!int.TryParse(GameData.Instance.QuickMatchData.MaxBet, out maxBet))
        {
            return;
        }

        int minBet;
        if (!int.TryParse(GameData.Instance.QuickMatchData.MinBet, out minBet))
        {
            return;
        }

        int betInterval;
        if (!int.TryParse(GameData.Instance.QuickMatchData.BetInterval, out betInterval))
        {
            return;
        }

        int decreasedBet = currentBet - betInterval;

        // With MinBet 100 and BetInterval 100, 200 becomes 100, and a further press is ignored
        // because 0 is below the minimum. A bet of 150 stays 150 because 50 is too low.
        if (decreasedBet >= minBet)
        {
            PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").SetText(Convert.ToString(decreasedBet));
            quickMatchBet = Convert.ToString(decreasedBet);
        }
    }

    /// <summary>
    /// Resets the bet display to "-" and quickMatchBet to "0". Because "0" parses, arrow presses
    /// made before the minimum is set would step from zero.
    /// </summary>
    void ClearQuickMatchDetails()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_QuickMatch_Room_Text").SetText("-");
        quickMatchBet = "0";
    }
    #endregion

    #region Play Group Challenge

    /// <summary>
    /// Puts the group challenge list into its loading state. It records GroupChallenge as the mode
    /// and page before any data arrives, hides the paging buttons, the three room rows and their
    /// images, blocks input, shows the loading wheel and requests the list.
    /// </summary>
    void GetGroupChallengeList()
    {
        gameplayMode = GameplayMode.GroupChallenge;
        SetCurrentPage(Page.GroupChallenge);
        // Inactivate text
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Previous_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room3_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_IndexPage_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Player_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Fee_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Player_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Fee_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Player_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Fee_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_IndexPage_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Player_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Gem_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Coin_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room1_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room2_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room3_TextBackground_Image").imageGO.SetActive(false);

        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        // The two literal string arguments are passed unchanged here and in
        // RetryGetGroupChallengeList, so a retry asks for the same list.
        StartCoroutine(PLEngine.Instance.RetrieveGroupChallengeListRequest(username, password, version, platform, isMember, world, "1", "999"));
    }

    /// <summary>
    /// Resends the group challenge list request after hiding the dialog. The widgets hidden by
    /// GetGroupChallengeList stay hidden.
    /// </summary>
    void RetryGetGroupChallengeList()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrieveGroupChallengeListRequest(username, password, version, platform, isMember, world, "1", "999"));
    }

    /// <summary>
    /// Leaves the loading state and shows the group challenge list. It restores input, empties the
    /// rows, shows the gem or coin icon for the membership, reveals the row widgets, wires paging
    /// and the three room buttons, and fills the first page when list data exists.
    /// </summary>
    void SetupGroupChallengePage()
    {
        ToggleLoadingWheel(false, false, 0f, 0f);
        ToggleEventSystem(true);
        // Clearing also empties groupChallengeRowNumber, which maps a visible row to its index in
        // GroupChallengeData, so entries from an earlier list are not reused.
        ClearGroupChallengeListData();

        // Show appropriate image
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Gem_Icon_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Coin_Icon_Image").imageGO.SetActive(false);
        }
        else
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Gem_Icon_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Coin_Icon_Image").imageGO.SetActive(true);
        }

        // Activate all text      
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Previous_Button").buttonGO.SetActive(true);
        // This block shows the three room buttons again right after the clear hid them. It leaves
        // the gem and coin icons out so the membership choice above stands.
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Next_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room1_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room2_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room3_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_IndexPage_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Name_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Player_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Fee_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Name_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Player_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Fee_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Name_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Player_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Fee_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_IndexPage_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Player_Icon_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room1_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room2_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallenge_Room3_TextBackground_Image").imageGO.SetActive(true);

        // The paging buttons pass ListPage.GroupChallenge so NextList and PreviousList act on this
        // list. The room buttons pass the 1-based row numbers 1 to 3, which
        // SetupGroupChallengeRoomPage converts.
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallenge_Next_Button", NextList, (int)ListPage.GroupChallenge);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallenge_Previous_Button", PreviousList, (int)ListPage.GroupChallenge);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallenge_Room1_Button", SetupGroupChallengeRoomPage, 1);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallenge_Room2_Button", SetupGroupChallengeRoomPage, 2);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallenge_Room3_Button", SetupGroupChallengeRoomPage, 3);

        // With null data the rows stay empty, and groupChallengeCount, maxGroupChallengePages and
        // currentGroupChallengePage keep their previous values.
        if(GameData.Instance.GroupChallengeData != null)
        {
            groupChallengeCount = GameData.Instance.GroupChallengeData.Count;
            maxGroupChallengePages = GetNumberOfPages(groupChallengeCount, numberOfGroupChallengePerPage);
            // The page index is reset to 0 before NextList runs, so paging starts from the same
            // state every time this page is set up with data.
            currentGroupChallengePage = 0;
            NextList((int)ListPage.GroupChallenge);
        }
    }

    /// <summary>
    /// Opens the room view for one visible row of the group challenge list. _row is the 1-based
    /// button number. The entry shown comes from GroupChallengeData at the index stored in
    /// groupChallengeRowNumber for that row, so that list must already hold an entry for the row or
    /// the lookup throws.
    /// </summary>
    void SetupGroupChallengeRoomPage(int _row)
    {
        // Converts the row to 0-based. The Room2 button passes 2, so _row becomes 1 and the entry
        // read is GroupChallengeData[groupChallengeRowNumber[1]].
        _row -= 1;

        // The chosen 0-based row is kept in a field so it outlives this call.
        groupChallengeChosenRow = _row;

        ChangeScene("PlayMenu_GroupChallengeRoom");
        // Both clears run before the NextList call below. When the entry has no opponent list,
        // every opponent slot shows "-" and the page index stays empty.
        ClearGroupChallengeRoomData();
        ClearGroupChallengeRoomOpponentData();

        // Show appropriate image
        if (GetIsMember())
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallengeRoom_Fee_Gem_IconText_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallengeRoom_Fee_Coin_IconText_Image").imageGO.SetActive(false);
        }
        else
        {
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallengeRoom_Fee_Gem_IconText_Image").imageGO.SetActive(false);
            PageManager.Instance.GetImageGameObject("PlayMenu_GroupChallengeRoom_Fee_Coin_IconText_Image").imageGO.SetActive(true);
        }

        string name = GameData.Instance.GroupChallengeData[groupChallengeRowNumber[_row]].Name;
        // setup opponent data
        if (GameData.Instance.GroupChallengeData[groupChallengeRowNumber[_row]].OpponentDataList != null)
        {
            // Opponent paging is set up the same way as list paging: take the count, get the page
            // total from numberOfOpponentPerPage, reset the index to 0, then call NextList with
            // ListPage.GroupChallengeRoom. A null OpponentDataList leaves the previous opponent
            // counters unchanged.
            opponentCount = GameData.Instance.GroupChallengeData[groupChallengeRowNumber[_row]].OpponentDataList.Count;
            maxOpponentPages = GetNumberOfPages(opponentCount, numberOfOpponentPerPage);
            currentOpponentPage = 0;
            NextList((int)ListPage.GroupChallengeRoom);
        }
        // The fee label shows GemAmount for members and non-members alike; only the icon beside it
        // changes with membership.
        string fee = GameData.Instance.GroupChallengeData[groupChallengeRowNumber[_row]].GemAmount;

        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Name_Text").SetText(name);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Fee_Text").SetText(fee);
        // The selected entry's GameID is stored in gameID and overwrites any earlier selection.
        gameID = GameData.Instance.GroupChallengeData[groupChallengeRowNumber[_row]].GameID;

        // Room paging uses ListPage.GroupChallengeRoom, so NextList and PreviousList page through
        // the opponent list instead of the challenge list.
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallengeRoom_Next_Button", NextList, (int)ListPage.GroupChallengeRoom);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallengeRoom_Previous_Button", PreviousList, (int)ListPage.GroupChallengeRoom);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallengeRoom_Play_Button", StartGame);
        IOManager.Instance.SetButtonCallBack("PlayMenu_GroupChallengeRoom_Back_Button", BackToGroupChallengeList);
    }

    /// <summary>
    /// Empties the name, player and fee text of all three rows, hides the room buttons and clears
    /// groupChallengeRowNumber. groupChallengeRowNumber must not be null, because its Count is
    /// read.
    /// </summary>
    void ClearGroupChallengeListData()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Player_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Fee_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Player_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Fee_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Player_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Fee_Text").SetText(string.Empty);

        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room3_Button").buttonGO.SetActive(false);

        if(groupChallengeRowNumber.Count > 0)
        {
            groupChallengeRowNumber.Clear();
        }
    }

    /// <summary>
    /// Blanks the room view's name, page index and fee labels.
    /// </summary>
    void ClearGroupChallengeRoomData()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_IndexPage_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Fee_Text").SetText(string.Empty);
    }

    /// <summary>
    /// Resets the three opponent slots to "-" and blanks the page index, which
    /// ClearGroupChallengeRoomData also blanks.
    /// </summary>
    void ClearGroupChallengeRoomOpponentData()
    {
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player1_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player2_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player3_Text").SetText("-");
        PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_IndexPage_Text").SetText(string.Empty);
    }

    #endregion

    #region Play Tournament

    /// <summary>
    /// Puts the tournament panel into its loading state. It records Tournament as the mode and
    /// page, hides the play button and the status, prize pool, rank and fee texts with their images
    /// (including both currency variants), blocks input, shows the loading wheel and requests the
    /// tournament status.
    /// </summary>
    void GetTournamentDetails()
    {
        gameplayMode = GameplayMode.Tournament;
        SetCurrentPage(Page.Tournament);
        // Inactivate text
        PageManager.Instance.GetButtonGameObject("PlayMenu_Tournament_Play_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Status_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_PrizePool_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Rank_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("PlayMenu_Tournament_Fee_Text").textGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Status_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Gem_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Coin_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_PrizePool_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Rank_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Coin_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("PlayMenu_Tournament_Fee_Gem_Image").imageGO.SetActive(false);

        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        // The literal "1" is passed unchanged here and in RetryGetTournamentDetails, so the retry
        // sends the same request.
        StartCoroutine(PLEngine.Instance.RetrieveTournamentStatusRequest(username, password, version, platform, isMember, world, "1"));
    }

    /// <summary>
    /// Resends the tournament status request after hiding the dialog. The widgets hidden by
    /// GetTournamentDetails stay hidden.
    /// </summary>
    void RetryGetTournamentDetails()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, playPageLoadingWheelXPos, playPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrieveTournamentStatusRequest(username, password, version, platform, isMember, world, "1"));
    }
    #endregion

    #endregion
}

/*
 * Resets the history list and the quick match, group challenge and tournament result pages by
 * emptying their texts and hiding their objects through PageManager. It also starts the friend
 * list, user search and friend action requests as PLEngine coroutines. Each request method follows
 * one order: record the page with SetCurrentPage, hide the relevant UI, show the loading wheel,
 * then start the coroutine with the shared fields username, password, version, platform, isMember
 * and world. The methods here only start the coroutines and do nothing with what they return. Each
 * Retry variant first calls HideDialog and then repeats the request, reusing field state such as
 * searchUserName and userID rather than reading it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public partial class PLController : MonoBehaviour
{
    /// <summary>
    /// Resets the three fixed history rows to an empty state. The page index text is blanked, and
    /// each row loses its date, game and status text, its detail button and all four mode icons.
    /// None of these steps depends on how many rows held data before, so calling it on a list that
    /// is already empty gives the same result.
    /// </summary>
    private void ClearHistoryListData()
    {
        // Initial index page text
        PageManager.Instance.GetTextGameObject("Info_History_IndexPage_Text").SetText(string.Empty);

        // Initial first history list data
        PageManager.Instance.GetTextGameObject("Info_History_Room1_Date_Text").SetText(string.Empty);
        // Only the text is emptied here; the date, game and status objects of each row stay
        // active, unlike on the result pages below, where text objects are also switched off.
        PageManager.Instance.GetTextGameObject("Info_History_Room1_Game_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_History_Room1_Status_Text").SetText(string.Empty);

        // Initial second history list data
        PageManager.Instance.GetTextGameObject("Info_History_Room2_Date_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_History_Room2_Game_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_History_Room2_Status_Text").SetText(string.Empty);

        // Initial third history list data
        PageManager.Instance.GetTextGameObject("Info_History_Room3_Date_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_History_Room3_Game_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("Info_History_Room3_Status_Text").SetText(string.Empty);

        // Off First, second, third history list "Detail" button
        PageManager.Instance.GetButtonGameObject("Info_History_Room1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_History_Room2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("Info_History_Room3_Button").buttonGO.SetActive(false);

        // Off all first history list room image
        PageManager.Instance.GetImageGameObject("Info_History_Room1_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room1_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room1_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room1_Tournament_Icon_Image").imageGO.SetActive(false);

        // Off All second history list room image
        PageManager.Instance.GetImageGameObject("Info_History_Room2_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room2_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room2_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room2_Tournament_Icon_Image").imageGO.SetActive(false);

        // Off All third history list room image
        PageManager.Instance.GetImageGameObject("Info_History_Room3_GroupChallenge_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room3_Friend_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room3_QuickMatch_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("Info_History_Room3_Tournament_Icon_Image").imageGO.SetActive(false);

        // If row number has data clear it
        if (historyRowNumber.Count > 0)
        {
            // historyRowNumber is emptied along with the UI, so the list and the blank rows agree.
            // The Count test skips the call when the list is already empty, and the list ends up
            // empty either way.
            historyRowNumber.Clear();
        }
    }

    /// <summary>
    /// Empties the seven text fields of the quick match result page. It then turns off those texts,
    /// the back button and every image of the page, the page background included. Texts are emptied
    /// before their objects are switched off, so if they are switched on again before new values
    /// are written, they show nothing rather than the last match.
    /// </summary>
    private void ClearQuickMatchResultPage()
    {
        // Clear data from UI
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Winner_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Winner_Score_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Loser_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Loser_Score_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Prize_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Date_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Status_Text").SetText(string.Empty);

        // Off button game object
        PageManager.Instance.GetButtonGameObject("QuickMatchResult_Back_Button").buttonGO.SetActive(false);

        // Off text game object
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Winner_Name_Text").textGO.SetActive(false);
        // The seven text objects that were just emptied are now deactivated. Emptying them alone
        // would leave their objects active on the page.
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Winner_Score_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Loser_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Loser_Score_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Prize_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Date_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("QuickMatchResult_Status_Text").textGO.SetActive(false);

        // Off image game object
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Logo_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Title_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Name_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Score_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Winner_Score_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Icon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Name_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Score_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Loser_Score_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Background_Image").imageGO.SetActive(false);
        // Both the coin and the gem prize icon are hidden, so afterwards neither is shown. Which
        // one appears again is left to the code that fills the page.
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Prize_Coin_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Prize_Gem_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Prize_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Date_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Date_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Status_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("QuickMatchResult_Status_TextBackground_Image").imageGO.SetActive(false);
    }

    /// <summary>
    /// Empties the six text fields of the group challenge result page, then turns off those texts,
    /// the back button and the page's images. It follows the same empty-then-hide order as the
    /// quick match page, so a page shown again before refilling displays blank fields.
    /// </summary>
    private void ClearGroupChallengeResultPage()
    {
        // Clear Data From UI
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Room_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Post_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Won_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Date_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Status_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Score_Text").SetText(string.Empty);

        // Off button game object
        PageManager.Instance.GetButtonGameObject("GroupChallengeResult_Back_Button").buttonGO.SetActive(false);

        // Off text game object 
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Room_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Post_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Won_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Date_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Status_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("GroupChallengeResult_Score_Text").textGO.SetActive(false);

        // Off image game object
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Logo_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Title_IconText_Image").imageGO.SetActive(false);
        // The winner and loser images both go off here, so the page shows neither outcome until
        // one of them is turned on again.
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Winner_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Loser_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Room_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Room_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Room_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Post_TextBackground_Image").imageGO.SetActive(false);
        // The coin and gem icons for the amount won are both hidden, as on the quick match page.
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Won_Coin_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Won_Gem_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Won_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Won_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Date_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Date_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Status_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Status_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Score_IconText_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("GroupChallengeResult_Score_Background_Image").imageGO.SetActive(false);
    }

    /// <summary>
    /// Tournament counterpart of the result page reset. The four texts for won, tier, rank and
    /// score are emptied and then hidden, followed by the back button and fifteen images.
    /// </summary>
    private void ClearTournamentResultPage()
    {
        // Clear Data From UI
        PageManager.Instance.GetTextGameObject("TournamentResult_Won_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("TournamentResult_Tier_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("TournamentResult_Rank_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("TournamentResult_Score_Text").SetText(string.Empty);

        // Off button game object
        PageManager.Instance.GetButtonGameObject("TournamentResult_Back_Button").buttonGO.SetActive(false);

        // Off text game object 
        PageManager.Instance.GetTextGameObject("TournamentResult_Won_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("TournamentResult_Tier_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("TournamentResult_Rank_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("TournamentResult_Score_Text").textGO.SetActive(false);

        // Off image game object
        PageManager.Instance.GetImageGameObject("TournamentResult_Logo_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Title_IconText_Image").imageGO.SetActive(false);
        // Both the gem and the coin image are turned off, leaving neither currency shown.
        PageManager.Instance.GetImageGameObject("TournamentResult_Won_Gem_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Won_Coin_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Won_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Won_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Tier_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Tier_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Tier_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Rank_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Rank_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Rank_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Score_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Score_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("TournamentResult_Score_TextBackground_Image").imageGO.SetActive(false);
    }

    /// <summary>
    /// Opens the friend page and starts loading the friend list. The page is recorded and the scene
    /// switched first. Then the back button, the search controls, the paging controls, the six
    /// friend slots and the page images are all deactivated, so none of the page's own objects stay
    /// active while the request runs. The loading wheel is shown at friendPageLoadingWheelXPos and
    /// friendPageLoadingWheelYPos, and ToggleEventSystem(false) runs before the coroutine starts.
    /// The request passes the literals "1" and "999", the same pair used by the retry and search
    /// calls.
    /// </summary>
    private void GetFriendList()
    {
        // Set current page
        SetCurrentPage(PLController.Page.Friend);

        // Change scene
        ChangeScene("FriendPage");

        // Off All Back Panel UI
        PageManager.Instance.GetButtonGameObject("FriendPage_Back_Button").buttonGO.SetActive(false);

        // Off All Friend Panel UI
        PageManager.Instance.GetButtonGameObject("FriendPage_Search_Button").buttonGO.SetActive(false);
        // The paging buttons go off with the six friend slot buttons. Each slot also has a name
        // text, a background image and a picture image, all turned off below.
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Previous_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(false);

        // The search input field and its label are hidden here as well, unlike in
        // GetSearchUserList, which leaves the search controls untouched.
        PageManager.Instance.GetInputfieldGameObject("FriendPage_Search_TextField").inputFieldGO.SetActive(false);

        PageManager.Instance.GetTextGameObject("FriendPage_IndexPage_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Search_Text").textGO.SetActive(false);

        PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").textGO.SetActive(false);

        // The logo, its text icon, the page background and the index text background are
        // deactivated too, so every image object named for this page is off before the request
        // starts.
        PageManager.Instance.GetImageGameObject("FriendPage_Logo_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Logo_TextIcon_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_IndexPage_TextBackground_Image").imageGO.SetActive(false);

        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Image").imageGO.SetActive(false);

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, friendPageLoadingWheelXPos, friendPageLoadingWheelYPos);

        // Turn Off Event System
        ToggleEventSystem(false);

        // Call Retrieve Friend List Request
        StartCoroutine(PLEngine.Instance.RetrieveFriendListRequest(username, password, version, platform, isMember, world, "1", "999"));
    }

    /// <summary>
    /// Repeats the friend list request after HideDialog, with the same arguments as GetFriendList.
    /// It does not set the page, change the scene or hide UI again, so it depends on the friend
    /// page still being in the state GetFriendList left it. The event system is switched off before
    /// the wheel is shown here, the reverse of GetFriendList, but both happen before the coroutine
    /// starts.
    /// </summary>
    private void RetryGetFriendList()
    {
        // Hide Dialog
        HideDialog();

        // Turn Off Event System
        ToggleEventSystem(false);

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, friendPageLoadingWheelXPos, friendPageLoadingWheelYPos);

        // Call Retrieve Friend List Request
        StartCoroutine(PLEngine.Instance.RetrieveFriendListRequest(username, password, version, platform, isMember, world, "1", "999"));
    }

    /// <summary>
    /// Switches the friend page from the friend list to search results. The entered text is copied
    /// into searchUserName first, and that stored copy is what this request and any later
    /// RetryGetSearchUserList send. A retry therefore searches the same term even if the field was
    /// edited in the meantime. ClearFriendListData runs before the list UI is hidden, and
    /// ChangeScene is not called. Only the list parts are turned off: the search button, input
    /// field, search label, logo, page background and back button are left as they were.
    /// </summary>
    private void GetSearchUserList()
    {
        // Set Current Page
        SetCurrentPage(PLController.Page.SearchUser);

        // Get search user name
        searchUserName = IOManager.Instance.GetInputFieldDataString("FriendPage_Search_TextField");

        // Clear All Friend List Data
        ClearFriendListData();

        // Off All Friend Data List UI
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Previous_Button").buttonGO.SetActive(false);
        // The same paging buttons and six slot buttons that GetFriendList hides are turned off, so
        // results from the earlier list cannot stay on screen under the search results.
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Next_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(false);

        // The page index text is hidden with the list, and its background image is turned off
        // further down.
        PageManager.Instance.GetTextGameObject("FriendPage_IndexPage_Text").textGO.SetActive(false);

        PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").textGO.SetActive(false);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").textGO.SetActive(false);

        PageManager.Instance.GetImageGameObject("FriendPage_IndexPage_TextBackground_Image").imageGO.SetActive(false);

        // All six slots lose both their background and picture images, matching what GetFriendList
        // hides for the list area.
        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Image").imageGO.SetActive(false);

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, friendPageLoadingWheelXPos, friendPageLoadingWheelYPos);

        // Turn Off Event System
        ToggleEventSystem(false);

        // Call Search User Request
        StartCoroutine(PLEngine.Instance.SearchUserRequest(username, password, version, platform, isMember, world, "1", "999", searchUserName));
    }

    /// <summary>
    /// Repeats the search after HideDialog, using the stored searchUserName instead of the input
    /// field, with the same "1" and "999" arguments as GetSearchUserList. The page, the friend list
    /// data and the list UI are left as the first attempt left them.
    /// </summary>
    private void RetryGetSearchUserList()
    {
        // Hide Dialog
        HideDialog();

        // Turn Off Event System
        ToggleEventSystem(false);

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, friendPageLoadingWheelXPos, friendPageLoadingWheelYPos);

        // Call Search User Request
        StartCoroutine(PLEngine.Instance.SearchUserRequest(username, password, version, platform, isMember, world, "1", "999", searchUserName));
    }

    /// <summary>
    /// Starts deleting the user whose ID is held in the userID field. The page is set to
    /// DeleteFriend, the friend profile UI is hidden, and the loading wheel is shown at (0, 0)
    /// instead of the friend page coordinates. The success text is then stored in
    /// friendRequestAlertMessage before the coroutine starts; this method only stores it and does
    /// not display it. Unlike the list requests, ToggleEventSystem is not called here.
    /// </summary>
    private void DeleteFriendRequest()
    {
        // Set Current Page
        SetCurrentPage(PLController.Page.DeleteFriend);

        // Off All Friend Profile Page UI
        OffFriendProfilePageUi();

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, 0, 0);

        // Set Friend Request Alert Message
        friendRequestAlertMessage = "You've successfully deleted friend.";

        // Call Delete Friend Request
        StartCoroutine(PLEngine.Instance.DeleteFriendRequest(username, password, version, platform, isMember, world, userID));
    }

    /// <summary>
    /// Hides the dialog and reruns DeleteFriendRequest in full. The page, the hidden profile UI,
    /// the wheel position and the alert message are all set again, and the same userID is sent.
    /// </summary>
    private void RetryDeleteFriendRequest()
    {
        // Hide Dialog
        HideDialog();

        // Call Delete Friend Request
        DeleteFriendRequest();
    }

    /// <summary>
    /// Add-friend counterpart of DeleteFriendRequest, in the same order: set the AddFriend page,
    /// hide the profile UI, show the wheel at (0, 0), store the message, then start the coroutine
    /// with userID. The four friend action methods differ only in the page value, the stored
    /// message and the PLEngine call, so a change to their shared order needs to be made in all
    /// four.
    /// </summary>
    private void AddFriendRequest()
    {
        // Set Current Page
        SetCurrentPage(PLController.Page.AddFriend);

        // Off All Friend Profile Page UI
        OffFriendProfilePageUi();

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, 0, 0);

        // Set Friend Request Alert Message
        friendRequestAlertMessage = "You've successfully request to add friend.";

        // Call Add Friend Request
        StartCoroutine(PLEngine.Instance.AddFriendRequest(username, password, version, platform, isMember, world, userID));
    }

    /// <summary>
    /// Hides the dialog and reruns AddFriendRequest from the start, so the AddFriend page and its
    /// message are set again before the request is repeated with the current userID.
    /// </summary>
    private void RetryAddFriendRequest()
    {
        // Hide Dialog
        HideDialog();

        // Call Add Friend Request
        AddFriendRequest();
    }

    /// <summary>
    /// Accept-friend counterpart. It records the AcceptFriend page and stores its own success text
    /// before the request for userID starts. As with the other friend actions, the event system is
    /// left as it is.
    /// </summary>
    private void AcceptFriendRequest()
    {
        // Set Current Page
        SetCurrentPage(PLController.Page.AcceptFriend);

        // Off All Friend Profile Page UI
        OffFriendProfilePageUi();

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, 0, 0);

        // Set Friend Request Alert Message
        friendRequestAlertMessage = "You've successfully accept friend request.";

        // Call Accept Friend Request
        StartCoroutine(PLEngine.Instance.AcceptFriendRequest(username, password, version, platform, isMember, world, userID));
    }

    /// <summary>
    /// Hides the dialog, then repeats AcceptFriendRequest with every step it takes, including
    /// hiding the profile UI again.
    /// </summary>
    private void RetryAcceptFriendRequest()
    {
        // Hide Dialog
        HideDialog();

        // Call Accept Friend Request
        AcceptFriendRequest();
    }

    /// <summary>
    /// Reject-friend counterpart. It records the RejectFriend page, hides the profile UI, shows the
    /// wheel at (0, 0) and stores the reject message before starting the request for userID.
    /// </summary>
    private void RejectFriendRequest()
    {
        // Set Current Page
        SetCurrentPage(PLController.Page.RejectFriend);

        // Off All Friend Profile Page UI
        OffFriendProfilePageUi();

        // Show Loading Wheel
        ToggleLoadingWheel(true, false, 0, 0);

        // Set Friend Request Alert Message
        friendRequestAlertMessage = "You've successfully reject friend request.";

        // Call Reject Friend Request
        StartCoroutine(PLEngine.Instance.RejectFriendRequest(username, password, version, platform, isMember, world, userID));
    }

    /// <summary>
    /// Hides the dialog and reruns RejectFriendRequest in full, sending whatever userID holds at
    /// the time of the retry.
    /// </summary>
    private void RetryRejectFriendRequest()
    {
        // Hide Dialog
        HideDialog();

        // Call Reject Friend Request
        RejectFriendRequest();
    }
}

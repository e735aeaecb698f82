using UnityEngine;
using System.Collections.Generic;
using System;

#if ANDROID_ADMOB_MANAGER
using GoogleMobileAdsAdmobAndroid;
#endif
#if IOS_ADMOB_MANAGER
using GoogleMobileAdsAdmobIOS;
#endif
#if ADADMOB_ADMOB_MANAGER
using GoogleMobileAdsAdMob;
#endif

using UnityEngine.UI;

public partial class PLController: MonoBehaviour
{
    #region FriendPage

	/// <summary>
    /// Make the page ready to display/set data to display.
    /// </summary>
    private void SetupFriendPage()
    {
        // Basic
        ToggleLoadingWheel(false, false, 0, 0);
        ToggleEventSystem(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Back_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Search_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Previous_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_IndexPage_Next_Button").buttonGO.SetActive(true);
        // Image
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(true);
        // Input Field
        PageManager.Instance.GetInputfieldGameObject("FriendPage_Search_TextField").inputFieldGO.SetActive(true);
        // Text_UI
        PageManager.Instance.GetTextGameObject("FriendPage_IndexPage_Text").textGO.SetActive(true);
        PageManager.Instance.GetTextGameObject("FriendPage_Search_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").textGO.SetActive(true);
        // Image
		PageManager.Instance.GetImageGameObject("FriendPage_Logo_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Logo_TextIcon_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_IndexPage_TextBackground_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Image").imageGO.SetActive(true);
        ClearFriendListData();
        // Set Button Call Backs
        IOManager.Instance.SetButtonCallBack("FriendPage_Back_Button", BackToProfilePage);
        IOManager.Instance.SetButtonCallBack("FriendPage_Search_Button", GetSearchUserList);

        # region Friend List
        if (currentPage == PLController.Page.Friend)
        {
            // Set Button Call Backs
            IOManager.Instance.SetButtonCallBack("FriendPage_IndexPage_Previous_Button", PreviousList, (int)ListPage.Friend);
            IOManager.Instance.SetButtonCallBack("FriendPage_IndexPage_Next_Button", NextList, (int)ListPage.Friend);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend1_Button", SetupFriendProfilePage, 1);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend2_Button", SetupFriendProfilePage, 2);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend3_Button", SetupFriendProfilePage, 3);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend4_Button", SetupFriendProfilePage, 4);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend5_Button", SetupFriendProfilePage, 5);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend6_Button", SetupFriendProfilePage, 6);

            if(PlayerData.Instance.FriendList != null)
            {
                friendCount = PlayerData.Instance.FriendList.Count;
                maxFriendPages = GetNumberOfPages(friendCount, numberOfFriendPerPage);
                currentFriendPage = 0;
                NextList((int)ListPage.Friend);
            }   
        }
        #endregion

        #region Search User List
        else if(currentPage == PLController.Page.SearchUser)
        {
            // Set Button Call Backs
            IOManager.Instance.SetButtonCallBack("FriendPage_IndexPage_Previous_Button", PreviousList, (int)ListPage.SearchUser);
            IOManager.Instance.SetButtonCallBack("FriendPage_IndexPage_Next_Button", NextList, (int)ListPage.SearchUser);
            IOManager.Instance.SetButtonCallBack("FriendPage_Friend1_Button", SetupSearchUserPage, 1);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend2_Button", SetupSearchUserPage, 2);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend3_Button", SetupSearchUserPage, 3);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend4_Button", SetupSearchUserPage, 4);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend5_Button", SetupSearchUserPage, 5);
			IOManager.Instance.SetButtonCallBack("FriendPage_Friend6_Button", SetupSearchUserPage, 6);

            if(InfoData.Instance.SearchedUsers != null)
            {
                searchUserCount = InfoData.Instance.SearchedUsers.Count;
                maxSearchUserPages = GetNumberOfPages(searchUserCount, numberOfSearchUserPerPage);
                currentSearchUserPage = 0;
                NextList((int)ListPage.SearchUser);
            }
        }
        #endregion
    }
    #endregion

    #region FriendProfile
    /// <summary>
    /// Sets up the friend profile page data.
    /// </summary>
    /// <param name="_row">Row of the selected friend, starting at 1.</param>
    private void SetupFriendProfilePage(int _row)
    {
        _row--;
        ChangeScene("FriendProfile");
        SetCurrentPage(PLController.Page.FriendProfile);
        ClearFriendProfileData();
        OffFriendProfilePageUi();
        PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(true);
		PageManager.Instance.GetButtonGameObject("FriendProfile_DeleteFriend_Delete_Button").buttonGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").textGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
        #region Delete Friend View Image Setting
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_TextBackground_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_IconText_Image").imageGO.SetActive(true);
        #endregion
        #region Delete Friend Profile Setup
        string name = PlayerData.Instance.FriendList[friendRowNumber[_row]].Name;
        string rank = PlayerData.Instance.FriendList[friendRowNumber[_row]].Rank;
        string profilePicURL = PlayerData.Instance.FriendList[friendRowNumber[_row]].ProfilePicURL;
        PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").SetText(name);
        PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").SetText(rank);
		PageManager.Instance.ChangeUserImage("FriendProfile_Player_TextIcon_Image", profilePicURL);
        userID = PlayerData.Instance.FriendList[friendRowNumber[_row]].ID;
        IOManager.Instance.SetButtonCallBack("FriendProfile_Back_Button", BackToFriendPage);
        IOManager.Instance.SetButtonCallBack("FriendProfile_DeleteFriend_Delete_Button", DeleteFriendRequest);
        #endregion
    }

    private void SetupSearchUserPage(int _row)
    {
        foundFriendIndex = 0;
        _row--;
        ChangeScene("FriendProfile");
        SetCurrentPage(PLController.Page.FriendProfile);
        ClearFriendProfileData();
        OffFriendProfilePageUi();
        string name;
        string rank;
        string profilePicURL;
        bool isFriend = CheckIsFriend(_row);
        PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
        if (isFriend)
        {
            Debug.Log("Is Friend");
            PageManager.Instance.GetButtonGameObject("FriendProfile_DeleteFriend_Delete_Button").buttonGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").textGO.SetActive(true);
            PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").textGO.SetActive(true);
            #region Delete Friend View Image Setting
            PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_Background_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_Background_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_TextBackground_Image").imageGO.SetActive(true);
            PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_IconText_Image").imageGO.SetActive(true);
            #endregion
            #region Delete Friend Profile Setup
            name = PlayerData.Instance.FriendList[foundFriendIndex].Name;
            rank = PlayerData.Instance.FriendList[foundFriendIndex].Rank;
            profilePicURL = PlayerData.Instance.FriendList[foundFriendIndex].ProfilePicURL;
            PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").SetText(name);
            PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").SetText(rank);
            PageManager.Instance.ChangeUserImage("FriendProfile_Player_TextIcon_Image", profilePicURL);
            userID = PlayerData.Instance.FriendList[foundFriendIndex].ID;
            IOManager.Instance.SetButtonCallBack("FriendProfile_Back_Button", BackToFriendPage);
            IOManager.Instance.SetButtonCallBack("FriendProfile_DeleteFriend_Delete_Button", DeleteFriendRequest);
			#endregion
        }     
        else
        {
            Debug.Log("Not Friend");
			PageManager.Instance.GetButtonGameObject("FriendProfile_AddFriend_Button").buttonGO.SetActive(true);
			PageManager.Instance.GetTextGameObject("FriendProfile_AddFriend_Name_Text").textGO.SetActive(true);
            #region Add Friend View Image Setting
			PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_Background_Image").imageGO.SetActive(true);
			PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_TextBackground_Image").imageGO.SetActive(true);
            #endregion
            #region Add Friend Profile Setup
            name = InfoData.Instance.SearchedUsers[searchUserRowNumber[_row]].Name;
            PageManager.Instance.GetTextGameObject("FriendProfile_AddFriend_Name_Text").SetText(name);
            userID = InfoData.Instance.SearchedUsers[searchUserRowNumber[_row]].ID;
            IOManager.Instance.SetButtonCallBack("FriendProfile_Back_Button", BackToFriendPage);
            IOManager.Instance.SetButtonCallBack("FriendProfile_AddFriend_Button", AddFriendRequest);
            #endregion
        }
    }

    private void SetupFriendRequestProfilePage()
    {
        ChangeScene("FriendProfile");
        SetCurrentPage(PLController.Page.FriendProfile);
        ClearFriendProfileData();
        OffFriendProfilePageUi();
        PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(false);
		PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Accept_Button").buttonGO.SetActive(true);
		PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Ignore_Button").buttonGO.SetActive(true);
		PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").textGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
        PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
        #region Friend Request View Image Setting
		PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_Background_Image").imageGO.SetActive(true);
		PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_TextBackground_Image").imageGO.SetActive(true);
        #endregion
        #region Friend Request Profile Setup
        string name = InfoData.Instance.NotificationFriendRequest.Name;
        PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").SetText(name);
        userID = InfoData.Instance.NotificationFriendRequest.ID;
		IOManager.Instance.SetButtonCallBack("FriendProfile_FriendRequest_Accept_Button", AcceptFriendRequest);
		IOManager.Instance.SetButtonCallBack("FriendProfile_FriendRequest_Ignore_Button", RejectFriendRequest);
        #endregion
    }

    /// <summary>
    /// Completes the friend request Response.
    /// </summary>
    private void CompleteFriendRequest()
    {
        ToggleLoadingWheel(false, false, 0, 0);
        switch(currentPage)
        {
			case PLController.Page.DeleteFriend:
                ShowAlertDialog(friendRequestAlertMessage, BackToFriendPage);
                break;
            case PLController.Page.AddFriend:
                ShowAlertDialog(friendRequestAlertMessage, BackToFriendPage);
                break;
            case PLController.Page.AcceptFriend:
                ShowAlertDialog(friendRequestAlertMessage, BackToNotificationPage);
                break;
            case PLController.Page.RejectFriend:
                ShowAlertDialog(friendRequestAlertMessage, BackToNotificationPage);
                break;
        }
        friendRequestAlertMessage = string.Empty; 
    }

    private bool CheckIsFriend(int _row)
    {
        string searchedUserID = InfoData.Instance.SearchedUsers[searchUserRowNumber[_row]].ID;
        for(int i = 0; i < PlayerData.Instance.FriendList.Count; i++)
        {
            if (string.Equals(searchedUserID, PlayerData.Instance.FriendList[i].ID, StringComparison.OrdinalIgnoreCase))
            {
                foundFriendIndex = i;
                return true;
            }
        }
        return false;
    }

    #endregion

    #region Friend List
    /// <summary>
    /// Clears the friend list data.
    /// </summary>
    private void ClearFriendListData()
    {
        PageManager.Instance.GetTextGameObject("FriendPage_IndexPage_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Image").SetImage(null);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Image").SetImage(null);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Image").SetImage(null);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Image").SetImage(null);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Image").SetImage(null);
        PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Image").SetImage(null);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(false);
        if(friendRowNumber.Count > 0)
        {
            friendRowNumber.Clear();
        }
        
        if(searchUserRowNumber.Count > 0)
        {
            searchUserRowNumber.Clear();
        }
    }
    #endregion

    /// <summary>
    /// Clears the friend profile data.
    /// </summary>
    private void ClearFriendProfileData()
    {
        // FriendRequest View Clearing
        PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").SetText(string.Empty);
        // DeleteFriend View Clearing
        PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").SetText(string.Empty);
        PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").SetText(string.Empty);
        // AddFriend View Clearing
        PageManager.Instance.GetTextGameObject("FriendProfile_AddFriend_Name_Text").SetText(string.Empty);
    }

    /// <summary>
    /// Turns off the friend profile page UI.
    /// </summary>
    private void OffFriendProfilePageUi()
    {
        PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Accept_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Ignore_Button").buttonGO.SetActive(false);
        PageManager.Instance.GetButtonGameObject("FriendProfile_DeleteFriend_Delete_Button").buttonGO.SetActive(false);
		PageManager.Instance.GetButtonGameObject("FriendProfile_AddFriend_Button").buttonGO.SetActive(false);
		// Text
		PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").textGO.SetActive(false);
		PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").textGO.SetActive(false);
		PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").textGO.SetActive(false);
		PageManager.Instance.GetTextGameObject("FriendProfile_AddFriend_Name_Text").textGO.SetActive(false);
		// Common Ui
        PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(false); 
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(false); 
        PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(false); 
        PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(false); 
        // FriendRequest
        PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_TextBackground_Image").imageGO.SetActive(false);
        // DeleteFriend
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_TextBackground_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_IconText_Image").imageGO.SetActive(false);
        // AddFriend
        PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_Background_Image").imageGO.SetActive(false);
        PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_TextBackground_Image").imageGO.SetActive(false);
    }

    /// <summary>
    /// Turns on the friend profile page UI that belongs to the current page.
    /// </summary>
    private void OnFriendProfilePage()
    {
        switch(currentPage)
        {
            case PLController.Page.DeleteFriend:
                PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetButtonGameObject("FriendProfile_DeleteFriend_Delete_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Name_Text").textGO.SetActive(true);
                PageManager.Instance.GetTextGameObject("FriendProfile_DeleteFriend_Rank_Text").textGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
                #region Delete Friend View Image Setting
                PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Name_TextBackground_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_TextBackground_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_DeleteFriend_Rank_IconText_Image").imageGO.SetActive(true);
                #endregion
                break;
            case PLController.Page.AddFriend:
                PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetButtonGameObject("FriendProfile_AddFriend_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetTextGameObject("FriendProfile_AddFriend_Name_Text").textGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
                #region Add Friend View Image Setting
                PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_AddFriend_TextBackground_Image").imageGO.SetActive(true);
                #endregion
                break;
            case PLController.Page.AcceptFriend:
                PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(false);
                PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Accept_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Ignore_Button").buttonGO.SetActive(true);
                PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").textGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
                #region Friend Request View Image Setting
                PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_TextBackground_Image").imageGO.SetActive(true);
                #endregion
                break;
			case PLController.Page.RejectFriend:
				PageManager.Instance.GetButtonGameObject("FriendProfile_Back_Button").buttonGO.SetActive(false);
				PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Accept_Button").buttonGO.SetActive(true);
				PageManager.Instance.GetButtonGameObject("FriendProfile_FriendRequest_Ignore_Button").buttonGO.SetActive(true);
				PageManager.Instance.GetTextGameObject("FriendProfile_FriendRequest_Name_Text").textGO.SetActive(true);
				PageManager.Instance.GetImageGameObject("FriendProfile_Background_Image").imageGO.SetActive(true);
				PageManager.Instance.GetImageGameObject("FriendProfile_Logo_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_Logo_IconText_Image").imageGO.SetActive(true);
				PageManager.Instance.GetImageGameObject("FriendProfile_Player_TextIcon_Image").imageGO.SetActive(true);
				#region Friend Request View Image Setting
				PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_Background_Image").imageGO.SetActive(true);
                PageManager.Instance.GetImageGameObject("FriendProfile_FriendRequest_Name_TextBackground_Image").imageGO.SetActive(true);
                #endregion
                break;
        }
		SetCurrentPage(PLController.Page.FriendProfile);
    }

	#region RankPage
	/// <summary>
    /// Sets up the rank page data.
    /// </summary>
    private void SetupRankPage()
    {
        ChangeScene("RankPage");
        PageManager.Instance.GetToggleGameObject("RankPage_MyRank_Toggle").toggleRef.isOn = true;
		IOManager.Instance.SetToggleCallBack("RankPage_MyRank_Toggle", ChangeRankPage);
		IOManager.Instance.SetToggleCallBack("RankPage_FriendRank_Toggle", ChangeRankPage);
		IOManager.Instance.SetToggleCallBack("RankPage_TopRank_Toggle", ChangeRankPage);
		IOManager.Instance.SetButtonCallBack("RankPage_Back_Button", BackToProfilePage);
        GetPersonalRankList();
    }

    private void ChangeRankPage(bool _active)
    {
        if(_active)
        {
            if(PageManager.Instance.GetToggleGameObject("RankPage_MyRank_Toggle").toggleRef.isOn)
            {
                GetPersonalRankList();
            }
            else if(PageManager.Instance.GetToggleGameObject("RankPage_FriendRank_Toggle").toggleRef.isOn)
            {
                GetFriendRankList();
            }
            else if(PageManager.Instance.GetToggleGameObject("RankPage_TopRank_Toggle").toggleRef.isOn)
            {
				GetTopRankList();
            }
        }
    }

    /// <summary>
    /// Gets the personal rank list.
    /// </summary>
    private void GetPersonalRankList()
    {
        SetCurrentPage(PLController.Page.PersonalRanking);
        ChangeScene("RankPage");
        OffRankPageUi();
        ToggleLoadingWheel(true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
        ToggleEventSystem(false);
        StartCoroutine(PLEngine.Instance.RetrievePersonalRankPageRequest(username, password, version, platform, isMember, world, "5"));
    }

    private void RetryGetPersonalRankList()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
        StartCoroutine(PLEngine.Instance.RetrievePersonalRankPageRequest(username, password, version, platform, isMember, world, "5"));
    }

    /// <summary>
    /// Gets the friend rank list.
    /// </summary>
    private void GetFriendRankList()
    {
        SetCurrentPage(PLController.Page.FriendsRanking);
        ChangeScene("RankPage");
        OffRankPageUi();
        ToggleLoadingWheel(true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
        ToggleEventSystem(false);
        // Start at 1, end at 999.
        StartCoroutine(PLEngine.Instance.RetrieveFriendRankPageRequest(username, password, version, platform, isMember, world, "1", "999"));
    }

    private void RetryGetFriendRankList()
    {
        HideDialog();
        ToggleEventSystem(false);
        ToggleLoadingWheel(true, false, rankPageLoadingWheelXPos, rankPageLoadingWheelYPos);
        // Start at 1, end at 999.
        StartCoroutine(PLEngine.Instance.RetrieveFriendRankPageRequest(username, password, version, platform, isMember, world, "1", "999"));
    }
    #endregion
}

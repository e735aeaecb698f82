/*
 * Fills the fixed on-screen list slots of the play, info, friend and rank pages from the GameData,
 * InfoData and PlayerData singletons, and drives a game session from its start request through
 * score submission to the return into the menus. A session runs StartGame or RetryStartGame, then
 * SucessfullyStartGame, EndGame and SubmitScore, then CompleteSubmitScore, and then CompleteGame,
 * which SetupGameOverButton wires to the game-over button, followed by ReturnToBraneVio. Each
 * network step is a PLEngine request coroutine started with the same username, password, version,
 * platform, isMember and world fields. Before every submit, the mode, score and game id are
 * written to PlayerPrefs under GAMEMODE, SCORE and GAMEID. That lets GetGameplayMode and
 * RetrySubmitScoreAfterDisconnect rebuild a submission that did not finish. The fields
 * gameplayMode, gameID, score and succesfullySubmitScore are shared by these methods, so the order
 * in which they run decides what gets sent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class PLController : MonoBehaviour
{
    #region Button Manager

    /// <summary>
    /// Writes one data item into one visible slot. _listPage picks the source list and the widget
    /// prefix, _rowNumber indexes that source list, and _row picks which 0-based slot on screen
    /// receives it. For example, _row 1 with _rowNumber 7 on GroupChallenge shows
    /// GroupChallengeData[7] in the Room2 widgets. A _row outside the handled range (0-2 for rooms,
    /// history and notifications, 0-5 for friends and search, 0-3 for ranks, only 0 for news)
    /// leaves the screen untouched. Buttons and icons are only ever switched on here, never off.
    /// </summary>
    private void SetListData(int _row, int _rowNumber, ListPage _listPage)
    {
        switch (_listPage)
        {
            case ListPage.GroupChallenge:
                {
                    // The item is read before the slot switch, so an out-of-range _rowNumber
                    // throws even when _row matches no slot.
                    GroupChallengeRoomData data = GameData.Instance.GroupChallengeData[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room1_Button").buttonGO.SetActive(true);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Name_Text").SetText(data.Name);
                            // Occupancy is shown as current over capacity: a room with 2 of 4
                            // places taken reads "2/4".
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Player_Text").SetText(data.CurrentSize + "/" + data.Size);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room1_Fee_Text").SetText(data.GemAmount);
                            break;
                        case 1:
                            PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room2_Button").buttonGO.SetActive(true);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Player_Text").SetText(data.CurrentSize + "/" + data.Size);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room2_Fee_Text").SetText(data.GemAmount);
                            break;
                        case 2:
                            PageManager.Instance.GetButtonGameObject("PlayMenu_GroupChallenge_Room3_Button").buttonGO.SetActive(true);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Player_Text").SetText(data.CurrentSize + "/" + data.Size);
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallenge_Room3_Fee_Text").SetText(data.GemAmount);
                            break;
                    }

                    // Records the data index behind each filled slot, in fill order. Position N in
                    // groupChallengeRowNumber matches visible slot N only when rows are filled
                    // from 0 upward into an emptied list. The index is appended even when _row
                    // matched no slot.
                    groupChallengeRowNumber.Add(_rowNumber);
                    break;
                }
            case ListPage.GroupChallengeRoom:
                {
                    // Uses a two-step lookup. groupChallengeChosenRow is a visible slot,
                    // groupChallengeRowNumber turns it into the room's index in
                    // GroupChallengeData, and _rowNumber then indexes that room's
                    // OpponentDataList. The GroupChallenge list must therefore have been filled,
                    // and a slot chosen, before this page is filled.
                    OpponentData data = GameData.Instance.GroupChallengeData[groupChallengeRowNumber[groupChallengeChosenRow]].OpponentDataList[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player1_Text").SetText(data.Name);
                            break;
                        case 1:
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player2_Text").SetText(data.Name);
                            break;
                        case 2:
                            PageManager.Instance.GetTextGameObject("PlayMenu_GroupChallengeRoom_Player3_Text").SetText(data.Name);
                            break;
                    }

                    break;
                }
            case ListPage.Notification:
                {
                    NotificationData data = InfoData.Instance.Notification[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetTextGameObject("Info_Notification_1_Description_Text").SetText(data.Content);
                            // CheckNotificationType is passed the same 0-based slot as the text
                            // written just above, together with the notification data.
                            CheckNotificationType(data, 0);
                            PageManager.Instance.GetButtonGameObject("Info_Notification_1_Description_Button").buttonGO.SetActive(true);
                            break;
                        case 1:
                            PageManager.Instance.GetTextGameObject("Info_Notification_2_Description_Text").SetText(data.Content);
                            CheckNotificationType(data, 1);
                            PageManager.Instance.GetButtonGameObject("Info_Notification_2_Description_Button").buttonGO.SetActive(true);
                            break;
                        case 2:
                            PageManager.Instance.GetTextGameObject("Info_Notification_3_Description_Text").SetText(data.Content);
                            CheckNotificationType(data, 2);
                            PageManager.Instance.GetButtonGameObject("Info_Notification_3_Description_Button").buttonGO.SetActive(true);
                            break;
                    }

                    // Same bookkeeping as the group challenge rooms: position N in
                    // notificationRowNumber holds the index into InfoData.Instance.Notification
                    // shown in slot N, provided the rows were filled from 0 upward.
                    notificationRowNumber.Add(_rowNumber);
                    break;
                }
            case ListPage.News:
                {
                    NewsData data = InfoData.Instance.News[_rowNumber];

                    // Only a single news entry is displayed. Any _row other than 0 changes
                    // nothing, and no row index is recorded for news.
                    switch (_row)
                    {
                        case 0:
                            {
                                // The font is swapped before the text is set, using the entry of
                                // PageManager.Instance.fontType at the index returned by
                                // TranslateManager.Instance.SelectLanguage(). Title and body both
                                // get that font, so the returned index must lie within fontType.
                                PageManager.Instance.GetTextGameObject("Info_News_Title_Text").textRef.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];

                                PageManager.Instance.GetTextGameObject("Info_News_Title_Text").SetText(data.Title);
                                PageManager.Instance.GetTextGameObject("Info_News_Title_Description_Text").textRef.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];
                                PageManager.Instance.GetTextGameObject("Info_News_Title_Description_Text").SetText(data.Content);
                            }
                            break;
                    }

                    break;
                }
            case ListPage.History:
                {
                    HistoryData data = InfoData.Instance.History[_rowNumber];

                    // Only the part before the first comma is displayed. A date with no comma is
                    // shown whole, because Split then returns a one-element array.
                    string[] date = data.Date.Split(',');
                    // The translated status is only for display. The COMPLETED check below reads
                    // the raw data.Status, so translation never decides whether the button
                    // appears.
                    string status = TranslateManager.Instance.TranslateText(data.Status);

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetTextGameObject("Info_History_Room1_Game_Text").SetText(data.Name);
                            PageManager.Instance.GetTextGameObject("Info_History_Room1_Date_Text").SetText(date[0]);
                            PageManager.Instance.GetTextGameObject("Info_History_Room1_Status_Text").SetText(status);
                            
                            // Type is matched ignoring case, so "pvp" and "PVP" light the same
                            // icon. The else-if chain switches on at most one of the three icons,
                            // and a type matching none of the strings shows no icon.
                            if (string.Equals(data.Type, "PVP", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room1_QuickMatch_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "TOURNAMENT", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room1_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "BATTLEROYALE", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room1_Tournament_Icon_Image").imageGO.SetActive(true);
                            }

                            // The row's button is enabled only when the untranslated status equals
                            // COMPLETED, ignoring case. Other statuses leave it as it was.
                            if (string.Equals(data.Status, "COMPLETED", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetButtonGameObject("Info_History_Room1_Button").buttonGO.SetActive(true);
                            }
                            break;
                        case 1:
                            PageManager.Instance.GetTextGameObject("Info_History_Room2_Game_Text").SetText(data.Name);
                            PageManager.Instance.GetTextGameObject("Info_History_Room2_Date_Text").SetText(date[0]);
                            PageManager.Instance.GetTextGameObject("Info_History_Room2_Status_Text").SetText(status);

                            if (string.Equals(data.Type, "PVP", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room2_QuickMatch_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "TOURNAMENT", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room2_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "BATTLEROYALE", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room2_Tournament_Icon_Image").imageGO.SetActive(true);
                            }

                            if (string.Equals(data.Status, "COMPLETED", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetButtonGameObject("Info_History_Room2_Button").buttonGO.SetActive(true);
                            }
                            break;
                        case 2:
                            PageManager.Instance.GetTextGameObject("Info_History_Room3_Game_Text").SetText(data.Name);
                            PageManager.Instance.GetTextGameObject("Info_History_Room3_Date_Text").SetText(date[0]);
                            PageManager.Instance.GetTextGameObject("Info_History_Room3_Status_Text").SetText(status);

                            if (string.Equals(data.Type, "PVP", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room3_QuickMatch_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "TOURNAMENT", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room3_GroupChallenge_Icon_Image").imageGO.SetActive(true);
                            }
                            else if (string.Equals(data.Type, "BATTLEROYALE", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetImageGameObject("Info_History_Room3_Tournament_Icon_Image").imageGO.SetActive(true);
                            }

                            if (string.Equals(data.Status, "COMPLETED", StringComparison.OrdinalIgnoreCase))
                            {
                                PageManager.Instance.GetButtonGameObject("Info_History_Room3_Button").buttonGO.SetActive(true);
                            }
                            break;
                    }

                    // Tracks history rows the same way as rooms and notifications, appending even
                    // when _row matched no slot.
                    historyRowNumber.Add(_rowNumber);
                    break;
                }
            case ListPage.Friend:
                {
                    // Friend rows use an already loaded ProfilePicTexture. Search results below
                    // instead pass a URL to PageManager.ChangeUserImage. Both write into the same
                    // six FriendPage slots, so the list filled last is the one on screen.
                    FriendData data = PlayerData.Instance.FriendList[_rowNumber];
                    
                    switch (_row)
                    {
                        case 0:
                            Debug.Log(data.ProfilePicTexture);
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend1_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(true);
                            break;
                        case 1:
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend2_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(true);
                            break;
                        case 2:
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend3_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(true);
                            break;
                        case 3:
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend4_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(true);
                            break;
                        case 4:
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend5_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(true);
                            break;
                        case 5:
                            PageManager.Instance.GetImageGameObject("FriendPage_Friend6_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(true);
                            break;
                    }

                    // Friends and search results share the slots but not the trackers.
                    // friendRowNumber and searchUserRowNumber each record only indices from their
                    // own source list.
                    friendRowNumber.Add(_rowNumber);
                    break;
                }
            case ListPage.SearchUser:
                {
                    // Search results are read from InfoData.Instance.SearchedUsers, not from
                    // PlayerData.
                    FriendData data = InfoData.Instance.SearchedUsers[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend1_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend1_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend1_Button").buttonGO.SetActive(true);
                            break;
                        case 1:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend2_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend2_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend2_Button").buttonGO.SetActive(true);
                            break;
                        case 2:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend3_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend3_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend3_Button").buttonGO.SetActive(true);
                            break;
                        case 3:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend4_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend4_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend4_Button").buttonGO.SetActive(true);
                            break;
                        case 4:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend5_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend5_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend5_Button").buttonGO.SetActive(true);
                            break;
                        case 5:
                            PageManager.Instance.ChangeUserImage("FriendPage_Friend6_Image", data.ProfilePicURL);
                            PageManager.Instance.GetTextGameObject("FriendPage_Friend6_Name_Text").SetText(data.Name);
                            PageManager.Instance.GetButtonGameObject("FriendPage_Friend6_Button").buttonGO.SetActive(true);
                            break;
                    }

                    searchUserRowNumber.Add(_rowNumber);
                    break;
                }
            case ListPage.PersonalRank:
                {
                    // All three rank pages fill the same four RankPage_User slots and record no
                    // row numbers. Whichever page was filled last decides what the slots show.
                    FriendData data = InfoData.Instance.PersonalRankUser[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetImageGameObject("RankPage_User1_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Name_Text").SetText(data.Name);
                            break;
                        case 1:
                            PageManager.Instance.GetImageGameObject("RankPage_User2_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Name_Text").SetText(data.Name);
                            break;
                        case 2:
                            PageManager.Instance.GetImageGameObject("RankPage_User3_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Name_Text").SetText(data.Name);
                            break;
                        case 3:
                            PageManager.Instance.GetImageGameObject("RankPage_User4_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Name_Text").SetText(data.Name);
                            break;
                    }

                    break;
                }
            case ListPage.FriendRank:
                {
                    // Friend ranking reads the same PlayerData.Instance.FriendList as the friend
                    // page, so _rowNumber indexes friends rather than a separate ranking list.
                    FriendData data = PlayerData.Instance.FriendList[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            Debug.Log(data.Name + "  " + data.ProfilePicTexture);
                            PageManager.Instance.GetImageGameObject("RankPage_User1_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Name_Text").SetText(data.Name);
                            break;
                        case 1:
                            Debug.Log(data.Name + "  " + data.ProfilePicTexture);
                            PageManager.Instance.GetImageGameObject("RankPage_User2_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Name_Text").SetText(data.Name);
                            break;
                        case 2:
                            Debug.Log(data.Name + "  " + data.ProfilePicTexture);
                            PageManager.Instance.GetImageGameObject("RankPage_User3_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Name_Text").SetText(data.Name);
                            break;
                        case 3:
                            Debug.Log(data.Name + "  " + data.ProfilePicTexture);
                            PageManager.Instance.GetImageGameObject("RankPage_User4_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Name_Text").SetText(data.Name);
                            break;
                    }

                    break;
                }
            case ListPage.TopRank:
                {
                    // The global ranking reads InfoData.Instance.TopRankUsers and writes the same
                    // widgets as the two rank cases above.
                    FriendData data = InfoData.Instance.TopRankUsers[_rowNumber];

                    switch (_row)
                    {
                        case 0:
                            PageManager.Instance.GetImageGameObject("RankPage_User1_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User1_Name_Text").SetText(data.Name);
                            break;
                        case 1:
                            PageManager.Instance.GetImageGameObject("RankPage_User2_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User2_Name_Text").SetText(data.Name);
                            break;
                        case 2:
                            PageManager.Instance.GetImageGameObject("RankPage_User3_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User3_Name_Text").SetText(data.Name);
                            break;
                        case 3:
                            PageManager.Instance.GetImageGameObject("RankPage_User4_Image").SetImage(data.ProfilePicTexture);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Rank_Text").SetText(data.Rank);
                            PageManager.Instance.GetTextGameObject("RankPage_User4_Name_Text").SetText(data.Name);
                            break;
                    }

                    break;
                }
        }
    }

    #endregion

    #region Start Game

    // Starting Game
    private void StartGame()
    {
        // Hides the current page and shows the loading wheel before any request starts. For
        // GameplayMode.None no case matches, so no request is sent and the wheel stays on.
        PageManager.Instance.HidePage();
        ToggleLoadingWheel(true);
        // The mode is persisted before the request. If the session stops before a score is
        // submitted, GetGameplayMode can still recover which submit request to use.
        SaveGameplayMode(gameplayMode);
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    SetCurrentPage(Page.QuickMatchStartingGame);
                    // Only QuickMatch sends quickMatchBet, and only GroupChallenge sends gameID.
                    // Those fields must be set before StartGame runs.
                    StartCoroutine(PLEngine.Instance.SearchQuickMatchRequest(username, password, version, platform, isMember, world, quickMatchBet));
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    SetCurrentPage(Page.GroupChallengeStartingGame);
                    StartCoroutine(PLEngine.Instance.PlayGroupChallengeGameRequest(username, password, version, platform, isMember, world, gameID));
                    break;
                }
            case GameplayMode.Tournament:
                {
                    SetCurrentPage(Page.TournamentStartingGame);
                    StartCoroutine(PLEngine.Instance.PlayTournamentGameRequest(username, password, version, platform, isMember, world));
                    break;
                }
            case GameplayMode.Practice:
                {
                    SetCurrentPage(Page.PracticeStartingGame);
                    StartCoroutine(PLEngine.Instance.PlayPracticeGameRequest(username, password, version, platform, isMember, world));
                    break;
                }
        }
    }

    /// <summary>
    /// Repeats the start request for the current gameplayMode after a failure dialog. It does not
    /// change the page or save the mode again, because StartGame already did both.
    /// </summary>
    private void RetryStartGame()
    {
        ToggleLoadingWheel(true);
        HideDialog();
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    StartCoroutine(PLEngine.Instance.SearchQuickMatchRequest(username, password, version, platform, isMember, world, quickMatchBet));
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    StartCoroutine(PLEngine.Instance.PlayGroupChallengeGameRequest(username, password, version, platform, isMember, world, gameID));
                    break;
                }
            case GameplayMode.Tournament:
                {
                    StartCoroutine(PLEngine.Instance.PlayTournamentGameRequest(username, password, version, platform, isMember, world));
                    break;
                }
            case GameplayMode.Practice:
                {
                    StartCoroutine(PLEngine.Instance.PlayPracticeGameRequest(username, password, version, platform, isMember, world));
                    break;
                }
        }
    }

    /// <summary>
    /// Leaves a failed start for the mode's menu. GroupChallenge returns to the
    /// PlayMenu_GroupChallengeRoom scene here, while ReturnToBraneVio sends the same mode to
    /// PlayMenu_GroupChallenge.
    /// </summary>
    private void BackToPlayMenu()
    {
        HideDialog();
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    SetCurrentPage(Page.QuickMatch);
                    ChangeScene("PlayMenu_QuickMatch");
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    SetCurrentPage(Page.GroupChallenge);
                    ChangeScene("PlayMenu_GroupChallengeRoom");
                    break;
                }
            case GameplayMode.Tournament:
                {
                    SetCurrentPage(Page.Tournament);
                    ChangeScene("PlayMenu_Tournament");
                    break;
                }
            case GameplayMode.Practice:
                {
                    SetCurrentPage(Page.Practice);
                    ChangeScene("PlayMenu_Practice");
                    break;
                }
        }
    }

    #endregion

    #region Player Functions

    // Starting Game and Playing Game
    void SucessfullyStartGame()
    {
        // Hides the BraneVio interface and stops the wheel before the in-game page is set.
        ToggleBraneVio(false);
        ToggleLoadingWheel(false);
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    // QuickMatch is the only mode that takes its game id from GameData after the
                    // start. GroupChallenge already sent gameID with its request, and the
                    // tournament and practice submit requests take no game id.
                    gameID = GameData.Instance.QuickMatchData.GameID;
                    SetCurrentPage(Page.QuickMatchGame);
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    SetCurrentPage(Page.GroupChallengeGame);
                    break;
                }
            case GameplayMode.Tournament:
                {
                    SetCurrentPage(Page.TournamentGame);
                    break;
                }
            case GameplayMode.Practice:
                {
                    SetCurrentPage(Page.PracticeGame);
                    // Only practice runs a timer. The elapsed playTimer is what SubmitScore later
                    // sends in place of a score.
                    StartCoroutine(StartPlayTimer());
                    break;
                }
            case GameplayMode.None:
                {
                    SetCurrentPage(Page.None);
                    break;
                }
        }

        // Listeners are notified after the page has switched, so they observe the in-game page.
        OnStartGame?.Invoke();
    }

    /// <summary>
    /// The game reports its result here, and _score defaults to 0. Convert.ToString uses the
    /// current culture, so 12.5 may become "12.5" or "12,5". Clearing succesfullySubmitScore first
    /// keeps CompleteGame inert until CompleteSubmitScore sets the flag again.
    /// </summary>
    public void EndGame(float _score = 0)
    {
        succesfullySubmitScore = false;
        score = Convert.ToString(_score);
        ToggleLoadingWheel(true,true);
        SubmitScore();
    }

    // Submit Score
    void SubmitScore()
    {
        // Reloads gameplayMode from PlayerPrefs, so a saved GAMEMODE overrides the in-memory
        // value. If the key is missing or unrecognised, the current value is kept.
        // GameplayMode.None then matches no case, and nothing is sent.
        GetGameplayMode();
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    // The score is saved before the request. A failed or interrupted submit
                    // therefore leaves SCORE, GAMEID and GAMEMODE stored for
                    // RetrySubmitScoreAfterDisconnect.
                    SaveScore(score,gameplayMode,gameID);
                    StartCoroutine(PLEngine.Instance.SubmitQuickMatchScoreRequest(username, password, version, platform, isMember, world, gameID, score));
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    SaveScore(score, gameplayMode, gameID);
                    StartCoroutine(PLEngine.Instance.SubmitGroupChallengeScoreRequest(username, password, version, platform, isMember, world, gameID, score));
                    break;
                }
            case GameplayMode.Tournament:
                {
                    // gameID is saved for tournaments too, although the tournament request itself
                    // does not send it.
                    SaveScore(score, gameplayMode, gameID);
                    StartCoroutine(PLEngine.Instance.SubmitTournamentScoreRequest(username, password, version, platform, isMember, world, score));
                    break;
                }
            case GameplayMode.Practice:
                {
                    // Practice submits time, not score. isPlaying is cleared and the timer is
                    // floored to a whole number, so a playTimer of 73.8 is sent as "73". With no
                    // id passed, GAMEID is saved as the default "0".
                    isPlaying = false;
                    playTime = Convert.ToString(Math.Floor(playTimer));
                    SaveScore(playTime, gameplayMode);
                    StartCoroutine(PLEngine.Instance.SubmitPlayPracticeTimeRequest(username, password, version, platform, isMember, world, playTime));
                    break;
                }
        }
    }

    void CompleteSubmitScore()
    {
        // Marks the submission as done by setting succesfullySubmitScore, the flag CompleteGame
        // checks before moving on, and clears score.
        ToggleLoadingWheel(false);
        HideDialog();
        succesfullySubmitScore = true;
        score = string.Empty;

        // Deleting SCORE and GAMEMODE is enough to stop a later resubmission, because
        // RetrySubmitScoreAfterDisconnect requires all three keys. GAMEID stays in PlayerPrefs
        // until the next SaveScore overwrites it.
        if (PlayerPrefs.HasKey("SCORE"))
        {
            PlayerPrefs.DeleteKey("SCORE");
        }
        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            PlayerPrefs.DeleteKey("GAMEMODE");
        }
        
        // Listeners run after the stored score has been cleared.
        OnCompleteSubmitScore?.Invoke();
    }

    #endregion

    #region Save For Resubmit Score

    /// <summary>
    /// The default _gameID of "0" is used only by the practice path, the one caller here that omits
    /// it.
    /// </summary>
    void SaveScore(string _score, GameplayMode _gameplayMode, string _gameID = "0")
    {
        Debug.Log("Saving score for resubmit");
        PlayerPrefs.SetString("SCORE", _score);
        Debug.Log("Saving gameID for resubmit");
        PlayerPrefs.SetString("GAMEID", _gameID);
        Debug.Log("Saving gamemode for resubmit");
        // SaveGameplayMode flushes PlayerPrefs itself, and the Save below writes the score and id
        // as well.
        SaveGameplayMode(_gameplayMode);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes the mode as a fixed uppercase string that GetGameplayMode parses back.
    /// GameplayMode.None writes nothing, so any GAMEMODE saved earlier stays in place.
    /// </summary>
    void SaveGameplayMode(GameplayMode _gameplayMode)
    {
        Debug.Log("Saving gamemode for resubmit");
        switch(_gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    PlayerPrefs.SetString("GAMEMODE", "QUICKMATCH");
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    PlayerPrefs.SetString("GAMEMODE", "GROUPCHALLENGE");
                    break;
                }
            case GameplayMode.Tournament:
                {
                    PlayerPrefs.SetString("GAMEMODE", "TOURNAMENT");
                    break;
                }
            case GameplayMode.Practice:
                {
                    PlayerPrefs.SetString("GAMEMODE", "PRACTICE");
                    break;
                }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reverses SaveGameplayMode. The switch is case-sensitive, so these strings must stay
    /// identical to the ones written there.
    /// </summary>
    void GetGameplayMode()
    {
        if (PlayerPrefs.HasKey("GAMEMODE"))
        {
            switch (PlayerPrefs.GetString("GAMEMODE"))
            {
                case "QUICKMATCH":
                    {
                        gameplayMode = GameplayMode.QuickMatch;
                        break;
                    }
                case "GROUPCHALLENGE":
                    {
                        gameplayMode = GameplayMode.GroupChallenge;
                        break;
                    }
                case "TOURNAMENT":
                    {
                        gameplayMode = GameplayMode.Tournament;
                        break;
                    }
                case "PRACTICE":
                    {
                        gameplayMode = GameplayMode.Practice;
                        break;
                    }
            }
        }
    }

    // Check for Resubmit Score
    void RetrySubmitScoreAfterDisconnect()
    {
        // Score and game id are restored only when all three keys exist; otherwise the current
        // fields are kept. The mode is not restored here, because SubmitScore does that through
        // GetGameplayMode.
        if (PlayerPrefs.HasKey("GAMEMODE") && PlayerPrefs.HasKey("SCORE") && PlayerPrefs.HasKey("GAMEID"))
        {
            score = PlayerPrefs.GetString("SCORE");

            gameID = PlayerPrefs.GetString("GAMEID");
        }

        Debug.Log(PlayerPrefs.GetString("SCORE"));
        Debug.Log(PlayerPrefs.GetString("GAMEID"));

        Debug.Log(username + "  " + version + "  " + platform + "  " + isMember + "  " + world + "  " + gameID + "  " + score);
        // The flag is set whether or not anything was restored.
        doneSubmitScoreRequest = true;
    }
    #endregion

    #region Complete Game

    /// <summary>
    /// Does nothing until a submit has completed. It clears the flag at once, so a second press of
    /// the game-over button cannot start another stock count request.
    /// </summary>
    public void CompleteGame()
    {
        if (succesfullySubmitScore)
        {
            SetCurrentPage(Page.ReturningToBraneVio);
            succesfullySubmitScore = false;
            // The game-over overlay is hidden only if it is showing at the moment.
            if (gameOverObject.activeSelf)
            {
                ToggleGameOverButton(false);
            }

            // The stock count request is what follows a completed submit. RetryRetrieveStockCount
            // repeats it if it fails.
            StartCoroutine(PLEngine.Instance.RetrieveStockCountRequest(username, password, version, platform, isMember, world));
        }
    }

    /// <summary>
    /// Repeats CompleteGame's request after a failure dialog. It skips the succesfullySubmitScore
    /// check, because CompleteGame has already cleared that flag.
    /// </summary>
    void RetryRetrieveStockCount()
    {
        HideDialog();
        ToggleLoadingWheel(true,true);
        StartCoroutine(PLEngine.Instance.RetrieveStockCountRequest(username, password, version, platform, isMember, world));
    }

    /// <summary>
    /// OnCompleteGame fires before the BraneVio interface is shown again. Each mode then opens its
    /// play-menu scene, switches that menu's toggle on and fetches the mode's details again.
    /// GameplayMode.None takes the default case and opens ProfilePage instead.
    /// </summary>
    void ReturnToBraneVio()
    {
		//Complete game and go back to game
        OnCompleteGame?.Invoke();
        ToggleLoadingWheel(false);
        ToggleBraneVio(true);
       
        switch (gameplayMode)
        {
            case GameplayMode.QuickMatch:
                {
                    ChangeScene("PlayMenu_QuickMatch");
                    PageManager.Instance.GetToggleGameObject("PlayMenu_QuickMatch_Toggle").toggleRef.isOn = true;
                    GetQuickMatchDetails();
                    break;
                }
            case GameplayMode.GroupChallenge:
                {
                    ChangeScene("PlayMenu_GroupChallenge");
                    PageManager.Instance.GetToggleGameObject("PlayMenu_GroupChallenge_Toggle").toggleRef.isOn = true;
                    GetGroupChallengeList();
                    break;
                }
            case GameplayMode.Tournament:
                {
                    ChangeScene("PlayMenu_Tournament");
                    PageManager.Instance.GetToggleGameObject("PlayMenu_Tournament_Toggle").toggleRef.isOn = true;
                    GetTournamentDetails();
                    break;
                }
            case GameplayMode.Practice:
                {
                    ChangeScene("PlayMenu_Practice");
                    PageManager.Instance.GetToggleGameObject("PlayMenu_Practice_Toggle").toggleRef.isOn = true;
                    GetPracticeDetails();
                    break;
                }
            default:
                {
                    ChangeScene("ProfilePage");
                    break;
                }
        }
    }

    #endregion

    #region Game Over Button

    /// <summary>
    /// Finds the overlay and its button by name with GameObject.Find, which returns only active
    /// objects, so this must run while both are active. The overlay is hidden at the end, so a
    /// later call would no longer find it.
    /// </summary>
    void SetupGameOverButton()
    {
        Debug.Log("Setting up GameOver button");
        gameOverObject = GameObject.Find("BraneVioGameOver");
        gameOverButtonObject = GameObject.Find("BraneVioGameOverButton");
        Button gameOverButton = gameOverButtonObject.GetComponent<Button>();
        TranslateManager.Instance.TranslateCustomButton(gameOverButton);
        // Registers CompleteGame as the button's callback. This is the only path shown here that
        // leads from game over back to the menus.
        IOManager.Instance.SetCustomCallBack(gameOverButtonObject.GetComponent<Button>(), () => CompleteGame());
        gameOverObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the overlay only when it was found. The button is then moved to world
    /// position (_x, _y), keeping its z, in both cases. With the default arguments, hiding also
    /// moves it to x 0, y 0.
    /// </summary>
    public void ToggleGameOverButton(bool _show, float _x = 0, float _y = 0)
    {
        if (gameOverObject != null)
        {
            if (_show)
            {
                gameOverObject.SetActive(true);
            }
            else
            {
                gameOverObject.SetActive(false);
            }
        }
        gameOverButtonObject.transform.position = new Vector3(_x, _y, gameOverButtonObject.transform.position.z);
    }
    #endregion
}

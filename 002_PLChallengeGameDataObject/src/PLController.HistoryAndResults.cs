/*
 * Loads the player's match history from the server, shows it as a paged list of three rows, and
 * opens a result page for the row the player picks. GetHistoryList hides the history widgets,
 * blocks input behind a loading wheel and starts the history request, while RetryGetHistoryList
 * repeats only the request. SetupHistoryPage reveals the list, wires the previous, next and row
 * buttons, and hands InfoData.Instance.History to NextList. SetupHistoryDataPage uses
 * historyRowNumber to turn a clicked row into a History entry, then picks one of three result
 * pages by the entry's Type. Each result page reads InfoData.Instance.NotificationGameData for row
 * 0 and a History entry for rows 1 to 3, and wires its back button to the page that data came
 * from.
 */
using P31RestKit;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PLController : MonoBehaviour
{
	//============================================== VIEW HISTORY ==============================================

	private void GetHistoryList()
	{
		// Records History as the current page before any widget is hidden and before the request
		// starts.
		SetCurrentPage (Page.History);

		// Every list widget starts hidden, including the three row buttons and the per-row type
		// icons. SetupHistoryPage later turns most of the list back on, but these row buttons and
		// type icons are not among the widgets it turns on.
		PageManager.Instance.GetButtonGameObject ("Info_History_Previous_Button").buttonGO.SetActive (false);
		PageManager.Instance.GetButtonGameObject ("Info_History_Next_Button").buttonGO.SetActive (false);
		PageManager.Instance.GetButtonGameObject ("Info_History_Room1_Button").buttonGO.SetActive (false);
		PageManager.Instance.GetButtonGameObject ("Info_History_Room2_Button").buttonGO.SetActive (false);
		PageManager.Instance.GetButtonGameObject ("Info_History_Room3_Button").buttonGO.SetActive (false);

		PageManager.Instance.GetTextGameObject ("Info_History_IndexPage_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Date_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Game_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Status_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Date_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Game_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Status_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Date_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Game_Text").textGO.SetActive (false);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Status_Text").textGO.SetActive (false);

		// The background and column header images are hidden too, so no part of the list shows
		// while the data is still being fetched.
		PageManager.Instance.GetImageGameObject ("Info_History_IndexPage_TextBackground_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Date_IconText_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Game_IconText_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Status_IconText_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Background_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_TextBackground_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_GroupChallenge_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_Friend_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_QuickMatch_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_Tournament_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_TextBackground_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_GroupChallenge_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_Friend_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_QuickMatch_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_Tournament_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_TextBackground_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_GroupChallenge_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_Friend_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_QuickMatch_Icon_Image").imageGO.SetActive (false);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_Tournament_Icon_Image").imageGO.SetActive (false);

		// Input is switched off while the coroutine runs. In this file, SetupHistoryPage is the
		// method that hides the wheel and turns input back on.
		ToggleLoadingWheel (true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
		ToggleEventSystem (false);
		// Starts the history request as a coroutine on this MonoBehaviour, passing the stored
		// session fields. The call returns at once, and the response is handled outside this
		// method.
		StartCoroutine (PLEngine.Instance.RetrieveHistoryRequest (username, password, version, platform, isMember, world, "1", "999"));
	}

	/// <summary>
	/// Dismisses the open dialog and sends the same request, with the same arguments as
	/// GetHistoryList. It does not hide the list widgets or set the current page again, so it
	/// relies on GetHistoryList having run first.
	/// </summary>
	private void RetryGetHistoryList()
	{
		HideDialog ();
		// Input goes off before the wheel appears and the coroutine starts, the same guard
		// GetHistoryList uses.
		ToggleEventSystem (false);
		ToggleLoadingWheel (true, false, infoPageLoadingWheelXPos, infoPageLoadingWheelYPos);
		StartCoroutine (PLEngine.Instance.RetrieveHistoryRequest (username, password, version, platform, isMember, world, "1", "999"));
	}

	/// <summary>
	/// Builds the visible list once history data is available. It restores input, reveals the
	/// navigation, text and background widgets, resets row data, wires the buttons and draws the
	/// first page.
	/// </summary>
	private void SetupHistoryPage()
	{
		// Undoes the loading state set by GetHistoryList and RetryGetHistoryList.
		ToggleLoadingWheel (false, false, 0f, 0f);
		ToggleEventSystem (true);

		// Only Previous and Next are shown again. The three room buttons and the per-row type
		// icons hidden earlier are left hidden here.
		PageManager.Instance.GetButtonGameObject ("Info_History_Previous_Button").buttonGO.SetActive (true);
		PageManager.Instance.GetButtonGameObject ("Info_History_Next_Button").buttonGO.SetActive (true);

		PageManager.Instance.GetTextGameObject ("Info_History_IndexPage_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Date_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Game_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room1_Status_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Date_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Game_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room2_Status_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Date_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Game_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("Info_History_Room3_Status_Text").textGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("Info_History_IndexPage_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Date_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Game_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Status_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Room1_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Room2_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("Info_History_Room3_TextBackground_Image").imageGO.SetActive (true);

		// ClearHistoryListData runs before the buttons are wired and before NextList fills any
		// row.
		ClearHistoryListData ();

		// Both paging buttons pass ListPage.History as an int. This is the same value used in the
		// direct NextList call below, so the handlers know which list to page.
		IOManager.Instance.SetButtonCallBack ("Info_History_Previous_Button", PreviousList, (int)ListPage.History);
		IOManager.Instance.SetButtonCallBack ("Info_History_Next_Button", NextList, (int)ListPage.History);

		// Each row button passes its 1-based row number. SetupHistoryDataPage subtracts one to
		// index historyRowNumber. Row 0 is never sent from here, because the result pages reserve
		// it for notification data.
		IOManager.Instance.SetButtonCallBack ("Info_History_Room1_Button", SetupHistoryDataPage, 1);
		IOManager.Instance.SetButtonCallBack ("Info_History_Room2_Button", SetupHistoryDataPage, 2);
		IOManager.Instance.SetButtonCallBack ("Info_History_Room3_Button", SetupHistoryDataPage, 3);

		// If History is null, the buttons stay wired, but no row is filled and the paging counters
		// keep their previous values.
		if (InfoData.Instance.History != null)
		{
			historyCount = InfoData.Instance.History.Count;
			maxHistoryPages = GetNumberOfPages (historyCount, numberOfHistoryPerPage);
			// The counter is reset to 0, and then NextList, the same handler the Next button uses,
			// is called directly. The first page drawn is therefore whichever page NextList moves
			// to from 0.
			currentHistoryPage = 0;
			NextList ((int)ListPage.History);
		}
	}

	/// <summary>
	/// Opens the result page for a clicked history row. _row is 1 to 3, and historyRowNumber maps
	/// that visible row to an index in InfoData.Instance.History. That mapping must already be
	/// filled for the current page before a row button is used.
	/// </summary>
	private void SetupHistoryDataPage(int _row)
	{
		int index = _row - 1;
		string type = InfoData.Instance.History[historyRowNumber[index]].Type;

		// The Type strings map as coded: PVP opens the quick match page, TOURNAMENT the group
		// challenge page, and BATTLEROYALE the tournament page. Any other Type opens nothing. Each
		// page receives the 1-based row unchanged and does its own minus one.
		switch (type)
		{
		case "PVP":
			SetupQuickMatchResultPage (_row);
			break;
		case "TOURNAMENT":
			SetupGroupChallengeResultPage (_row);
			break;
		case "BATTLEROYALE":
			SetupTournamentResultPage (_row);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Shows the head-to-head result of one game. _row 0 reads
	/// InfoData.Instance.NotificationGameData and returns to the notification page. Rows 1 to 3
	/// read the History entry behind that row and return to the history page.
	/// </summary>
	private void SetupQuickMatchResultPage(int _row)
	{
		// The scene switch and ClearQuickMatchResultPage both happen before any widget is turned
		// on or any text is written, so everything below is applied after the clear.
		ChangeScene ("QuickMatchResult");

		ClearQuickMatchResultPage ();

		// Exactly one prize icon is shown: the gem icon for members and the coin icon otherwise.
		if (GetIsMember ()) 
		{
			PageManager.Instance.GetImageGameObject ("QuickMatchResult_Prize_Gem_IconText_Image").imageGO.SetActive (true);
		}
		else
		{
			PageManager.Instance.GetImageGameObject ("QuickMatchResult_Prize_Coin_IconText_Image").imageGO.SetActive (true);
		}

		// These fixed widgets are shown on every path, even when the data source below is null and
		// no text gets filled.
		PageManager.Instance.GetButtonGameObject ("QuickMatchResult_Back_Button").buttonGO.SetActive (true);

		PageManager.Instance.GetTextGameObject ("QuickMatchResult_Prize_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("QuickMatchResult_Date_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("QuickMatchResult_Status_Text").textGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Logo_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Title_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Prize_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Date_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Date_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Status_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("QuickMatchResult_Status_TextBackground_Image").imageGO.SetActive (true);



		// Row 0 is the notification path. Any other value is treated as a 1-based history row.
		if (_row == 0) 
		{
			if (InfoData.Instance.NotificationGameData != null)
			{
				HistoryData _history_data = InfoData.Instance.NotificationGameData;
				// _opponentDataList is first given a new empty list and then replaced by the
				// entry's own list, so the loop walks the stored list itself.
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				_opponentDataList = _history_data.OpponentDataList;
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					// Standing is compared as text, ignoring case. "1" fills the winner panel and
					// the prize text, "2" fills the loser panel, and any other standing is
					// skipped. If two entries share a standing, the later entry's values overwrite
					// the earlier one's.
					if (String.Equals (_opponentDataList [i].Standing, "1", StringComparison.OrdinalIgnoreCase))
					{
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Name_Text").textGO.SetActive (true);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Score_Text").textGO.SetActive (true);

						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Background_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Icon_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Name_TextBackground_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Score_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Score_TextBackground_Image").imageGO.SetActive (true);

						// The prize shown is the WinAmount of the entry ranked "1", not the amount
						// of any other entry.
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Prize_Text").SetText (_opponentDataList [i].WinAmount);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Name_Text").SetText (_opponentDataList [i].Name);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Score_Text").SetText (_opponentDataList [i].Score);
						// The winner's profile picture is loaded from the entry's ProfilePicURL
						// into the winner image slot.
						PageManager.Instance.ChangeUserImage ("QuickMatchResult_Winner_Image", _opponentDataList [i].ProfilePicURL);
					}
					else if (String.Equals (_opponentDataList [i].Standing, "2", StringComparison.OrdinalIgnoreCase))
					{
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Name_Text").textGO.SetActive (true);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Score_Text").textGO.SetActive (true);
						
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Background_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Icon_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Name_TextBackground_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Score_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Score_TextBackground_Image").imageGO.SetActive (true);

						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Name_Text").SetText (_opponentDataList [i].Name);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Score_Text").SetText (_opponentDataList [i].Score);
						PageManager.Instance.ChangeUserImage ("QuickMatchResult_Loser_Image", _opponentDataList [i].ProfilePicURL);
					}
				}

				// Only the part of Date before the first comma is shown. A Date of "A,B" displays
				// "A", and a Date with no comma displays in full.
				string[] _date_time = _history_data.Date.Split (',');
				PageManager.Instance.GetTextGameObject ("QuickMatchResult_Date_Text").SetText (_date_time [0]);
				// Status is passed through TranslateManager before display rather than shown as
				// stored.
				PageManager.Instance.GetTextGameObject ("QuickMatchResult_Status_Text").SetText (TranslateManager.Instance.TranslateText (_history_data.Status));
			}

			// The back button is wired even when NotificationGameData was null, so the page can
			// still be left.
			IOManager.Instance.SetButtonCallBack ("QuickMatchResult_Back_Button", BackToNotificationPage);
		} 
		else
		{
			// When History is null, the page keeps only its fixed widgets and the back button.
			if (InfoData.Instance.History != null)
			{
				// Converts the 1-based row to the 0-based slot in historyRowNumber. Row 3 becomes
				// 2, and historyRowNumber[2] gives the History index of the third visible row.
				_row -= 1;
				HistoryData _history_data = InfoData.Instance.History[historyRowNumber [_row]];

				// The Debug.Log calls in this branch only write to the Unity console and do not
				// change what the page shows.
				Debug.Log (InfoData.Instance.History [historyRowNumber [0]].GameID);
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				Debug.Log (InfoData.Instance.History.Count + "  " + historyRowNumber [_row] + " " + _row);
				_opponentDataList = _history_data.OpponentDataList;

				for (int j = 0; j < InfoData.Instance.History.Count; j++) 
				{
					Debug.Log (InfoData.Instance.History [j].OpponentDataList.Count);
				}

				// The same winner and loser rules apply as in the notification branch, including
				// the later entry winning when two share a standing.
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					Debug.Log (_opponentDataList [i].Name);

					if (String.Equals (_opponentDataList [i].Standing, "1", StringComparison.OrdinalIgnoreCase))
					{
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Name_Text").textGO.SetActive (true);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Score_Text").textGO.SetActive (true);

						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Background_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Icon_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Name_TextBackground_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Score_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Winner_Score_TextBackground_Image").imageGO.SetActive (true);

						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Prize_Text").SetText (_opponentDataList [i].WinAmount);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Name_Text").SetText (_opponentDataList [i].Name);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Winner_Score_Text").SetText (_opponentDataList [i].Score);
						PageManager.Instance.ChangeUserImage ("QuickMatchResult_Winner_Image", _opponentDataList [i].ProfilePicURL);
					}
					else if (String.Equals (_opponentDataList [i].Standing, "2", StringComparison.OrdinalIgnoreCase))
					{
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Name_Text").textGO.SetActive (true);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Score_Text").textGO.SetActive (true);
						
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Background_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Icon_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Name_TextBackground_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Score_IconText_Image").imageGO.SetActive (true);
						PageManager.Instance.GetImageGameObject ("QuickMatchResult_Loser_Score_TextBackground_Image").imageGO.SetActive (true);

						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Name_Text").SetText (_opponentDataList [i].Name);
						PageManager.Instance.GetTextGameObject ("QuickMatchResult_Loser_Score_Text").SetText (_opponentDataList [i].Score);
						PageManager.Instance.ChangeUserImage ("QuickMatchResult_Loser_Image", _opponentDataList [i].ProfilePicURL);
					}
				}

				// The same date and status handling applies as on the notification path: text
				// before the first comma, and translated status.
				string[] _date_time = _history_data.Date.Split (',');
				PageManager.Instance.GetTextGameObject ("QuickMatchResult_Date_Text").SetText (_date_time [0]);
				PageManager.Instance.GetTextGameObject ("QuickMatchResult_Status_Text").SetText (TranslateManager.Instance.TranslateText (_history_data.Status));
			}

			// Here the back button returns to the history list instead of the notification page.
			IOManager.Instance.SetButtonCallBack ("QuickMatchResult_Back_Button", BackToHistoryPage);
		}
	}

	/// <summary>
	/// Shows the player's own result in a multi-player game. The entry whose Name matches
	/// PlayerData.Instance.Name supplies the position, amount won and score, and the game's Name
	/// fills the room text. Row 0 and rows 1 to 3 choose the data source and back target as on the
	/// quick match page.
	/// </summary>
	private void SetupGroupChallengeResultPage(int _row)
	{
		ChangeScene ("GroupChallengeResult");

		ClearGroupChallengeResultPage ();

		// Members see the gem icon beside the amount won, and everyone else sees the coin icon.
		if (GetIsMember ()) 
		{
			PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Won_Gem_IconText_Image").imageGO.SetActive (true);
		}
		else
		{
			PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Won_Coin_IconText_Image").imageGO.SetActive (true);
		}

		PageManager.Instance.GetButtonGameObject ("GroupChallengeResult_Back_Button").buttonGO.SetActive (true);

		// Room, position, amount, date, status and score texts are shown before they are filled.
		// They appear even when the branch below writes nothing into them.
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Room_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Post_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Won_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Date_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Status_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Score_Text").textGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Logo_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Title_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Room_IconText_Image").imageGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Room_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Room_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Post_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Won_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Won_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Date_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Date_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Status_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Status_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Score_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Score_Background_Image").imageGO.SetActive (true);

		// Row 0 reads the notification game and returns to the notification page. Other rows read
		// the History entry behind historyRowNumber.
		if (_row == 0) 
		{
			if (InfoData.Instance.NotificationGameData != null)
			{
				HistoryData _history_data = InfoData.Instance.NotificationGameData;
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				_opponentDataList = _history_data.OpponentDataList;
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					// The player's entry is found by name, ignoring case. Standing "1" shows the
					// winner image, and any other standing shows the loser image. The loop stops
					// at the first match, so a later entry with the same name is never read. If
					// nothing matches, the position, amount and score texts and both images are
					// not written here.
					if (String.Equals (_opponentDataList [i].Name, PlayerData.Instance.Name, StringComparison.OrdinalIgnoreCase))
					{
						if (String.Equals (_opponentDataList [i].Standing, "1", StringComparison.OrdinalIgnoreCase))
						{
							PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Winner_Image").imageGO.SetActive (true);
						}
						else
						{
							PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Loser_Image").imageGO.SetActive (true);
						}

						// The raw Standing text is shown as the player's position.
						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Post_Text").SetText (_opponentDataList [i].Standing);
						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Won_Text").SetText (_opponentDataList [i].WinAmount);
						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Score_Text").SetText (_opponentDataList [i].Score);

						Debug.Log (i);
						break;
					}
				}

				// The room text comes from the game record's Name, not from an opponent entry, so
				// it is set even when no entry matched the player.
				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Room_Text").SetText (_history_data.Name);
			
				string[] _date_time = _history_data.Date.Split (',');
				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Date_Text").SetText (_date_time [0]);
				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Status_Text").SetText (TranslateManager.Instance.TranslateText (_history_data.Status));
			}

			IOManager.Instance.SetButtonCallBack ("GroupChallengeResult_Back_Button", BackToNotificationPage);
		}
		else
		{
			if (InfoData.Instance.History != null)
			{
				// The same 1-based to 0-based conversion is used as on the quick match page.
				_row -= 1;
				HistoryData _history_data = InfoData.Instance.History[historyRowNumber [_row]];
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				_opponentDataList = _history_data.OpponentDataList;
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					if (String.Equals (_opponentDataList [i].Name, PlayerData.Instance.Name, StringComparison.OrdinalIgnoreCase))
					{
						if (String.Equals (_opponentDataList [i].Standing, "1", StringComparison.OrdinalIgnoreCase))
						{
							PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Winner_Image").imageGO.SetActive (true);
						}
						else
						{
							PageManager.Instance.GetImageGameObject ("GroupChallengeResult_Loser_Image").imageGO.SetActive (true);
						}

						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Post_Text").SetText (_opponentDataList [i].Standing);
						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Won_Text").SetText (_opponentDataList [i].WinAmount);
						PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Score_Text").SetText (_opponentDataList [i].Score);
						
						break;
					}
				}

				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Room_Text").SetText (_history_data.Name);
				
				string[] _date_time = _history_data.Date.Split (',');
				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Date_Text").SetText (_date_time [0]);
				PageManager.Instance.GetTextGameObject ("GroupChallengeResult_Status_Text").SetText (TranslateManager.Instance.TranslateText (_history_data.Status));
			}

			// Back returns to the history list on this path.
			IOManager.Instance.SetButtonCallBack ("GroupChallengeResult_Back_Button", BackToHistoryPage);
		}
	}

	/// <summary>
	/// Shows the player's tournament result: amount won, the game's tier, the player's rank and
	/// score. It follows the same row 0 versus rows 1 to 3 split and back-button wiring as the
	/// other result pages.
	/// </summary>
	private void SetupTournamentResultPage(int _row)
	{
		ChangeScene ("TournamentResult");

		ClearTournamentResultPage ();

		// Members see the gem image and others the coin image. These widgets use image names
		// without the IconText part used on the other two result pages.
		if (GetIsMember ()) 
		{
			PageManager.Instance.GetImageGameObject ("TournamentResult_Won_Gem_Image").imageGO.SetActive (true);
		}
		else
		{
			PageManager.Instance.GetImageGameObject ("TournamentResult_Won_Coin_Image").imageGO.SetActive (true);
		}

		PageManager.Instance.GetButtonGameObject ("TournamentResult_Back_Button").buttonGO.SetActive (true);

		// The four result texts are shown before the data branch runs, so they appear even if no
		// entry matches the player.
		PageManager.Instance.GetTextGameObject ("TournamentResult_Won_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("TournamentResult_Tier_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("TournamentResult_Rank_Text").textGO.SetActive (true);
		PageManager.Instance.GetTextGameObject ("TournamentResult_Score_Text").textGO.SetActive (true);

		PageManager.Instance.GetImageGameObject ("TournamentResult_Logo_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Title_IconText_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Won_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Won_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Tier_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Tier_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Tier_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Rank_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Rank_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Rank_TextBackground_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Score_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Score_Background_Image").imageGO.SetActive (true);
		PageManager.Instance.GetImageGameObject ("TournamentResult_Score_TextBackground_Image").imageGO.SetActive (true);

		if (_row == 0) 
		{
			if (InfoData.Instance.NotificationGameData != null)
			{
				HistoryData _history_data = InfoData.Instance.NotificationGameData;
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				_opponentDataList = _history_data.OpponentDataList;
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					// Entries whose Name differs from the player's, ignoring case, are skipped.
					// Unlike the group challenge page, this loop does not break, so when several
					// entries carry the player's name, the last one's values stay on screen. When
					// none match, the four texts are not written.
					if (!String.Equals (_opponentDataList [i].Name, PlayerData.Instance.Name, StringComparison.OrdinalIgnoreCase)) continue;
					PageManager.Instance.GetTextGameObject ("TournamentResult_Won_Text").SetText (_opponentDataList [i].WinAmount);
					// Tier comes from the game record rather than the opponent entry, and the rank
					// text shows the player's Standing.
					PageManager.Instance.GetTextGameObject ("TournamentResult_Tier_Text").SetText (_history_data.TournamentTier);
					PageManager.Instance.GetTextGameObject ("TournamentResult_Rank_Text").SetText (_opponentDataList[i].Standing);
					PageManager.Instance.GetTextGameObject ("TournamentResult_Score_Text").SetText (_opponentDataList[i].Score);
				}
			}

			// Row 0 returns to the notification page, matching where its data came from.
			IOManager.Instance.SetButtonCallBack ("TournamentResult_Back_Button", BackToNotificationPage);
		}
		else
		{
			if (InfoData.Instance.History != null)
			{
				// The same 1-based to 0-based conversion is used as on the other result pages. row
				// 1 reads historyRowNumber[0].
				_row -= 1;
				HistoryData _history_data = InfoData.Instance.History[historyRowNumber [_row]];
				List<OpponentData> _opponentDataList = new List<OpponentData> ();
				_opponentDataList = _history_data.OpponentDataList;
				for (int i = 0; i < _opponentDataList.Count; i++)
				{
					if (!String.Equals (_opponentDataList [i].Name, PlayerData.Instance.Name, StringComparison.OrdinalIgnoreCase)) continue;
					PageManager.Instance.GetTextGameObject ("TournamentResult_Won_Text").SetText (_opponentDataList [i].WinAmount);
					PageManager.Instance.GetTextGameObject ("TournamentResult_Tier_Text").SetText (_history_data.TournamentTier);
					PageManager.Instance.GetTextGameObject ("TournamentResult_Rank_Text").SetText (_opponentDataList[i].Standing);
					PageManager.Instance.GetTextGameObject ("TournamentResult_Score_Text").SetText (_opponentDataList[i].Score);
				}
			}

			// History rows return to the history list.
			IOManager.Instance.SetButtonCallBack ("TournamentResult_Back_Button", BackToHistoryPage);
		}
	}
}

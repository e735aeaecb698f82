/*
 * Turns server responses, already decoded into nested Dictionary<string, object> and List<object>
 * values, into typed records and stores them on shared singletons: PlayerData, InfoData, GameData,
 * ButtonAvailablityData and CountryData. Each parse method reads one response shape and copies
 * each field it recognises through ToString(). Absent keys are skipped, so missing data leaves a
 * target at its default value, or at its earlier value when an existing object is reused. Most
 * methods build a fresh object or list and replace the singleton's member in one assignment at the
 * end. ParseGameData fills the PracticeRoomData, GroupChallengeRoomData and GameData holders
 * declared below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

#region Json Data Parser
/// <summary>
/// Stateless parser. Every method writes its result into a singleton and returns nothing, except
/// JoinJsonDictionaryData. A key whose value is null makes ToString() throw NullReferenceException.
/// A nested value of the wrong shape makes the cast throw InvalidCastException. In both cases the
/// target is left partly updated or unchanged.
/// </summary>
public static class DataManager
{
	



	#region Parse Data Implementation

	/// <summary>
	/// Fills the profile fields of the existing PlayerData.Instance one by one, then hands the same
	/// dictionary to ParseStockData. Fields whose key is missing keep whatever an earlier call
	/// stored, because the singleton is updated in place and never reset. _isMember is passed
	/// through untouched and only matters for the stock layout.
	/// </summary>
	public static void ParsePlayerProfileData (Dictionary<string, object> _dictionary, string _isMember)
	{
		// -- PLAYER PROFILE DATA --
		
		if (_dictionary.ContainsKey ("FullName"))
		{
			// Keys here are case-sensitive. "FullName" feeds Name and "Usercode" feeds ID, while
			// the friend parsers read "UserName" and "UserID" for the same fields.
			PlayerData.Instance.Name = _dictionary["FullName"].ToString();
		}
		if (_dictionary.ContainsKey ("Usercode"))
		{
			PlayerData.Instance.ID = _dictionary["Usercode"].ToString();
		}		

		if (_dictionary.ContainsKey ("Rank"))
		{
			PlayerData.Instance.Rank = _dictionary["Rank"].ToString();
		}
		if (_dictionary.ContainsKey ("RankPoints"))
		{
			PlayerData.Instance.RankPoint = _dictionary["RankPoints"].ToString();
		}
		if (_dictionary.ContainsKey ("ProfilePicUrl"))
		{
			PlayerData.Instance.ProfilePicURL = _dictionary["ProfilePicUrl"].ToString();
		}
		
		// TournamentRank is read from the profile payload. It is separate from the PlayerRank that
		// ParseGameData stores for the Tournament room.
		if (_dictionary.ContainsKey ("TournamentRank"))
		{
			PlayerData.Instance.TournamentRank = _dictionary["TournamentRank"].ToString();
		}
		
		// Stock Data
		ParseStockData (_dictionary, _isMember);
	}
	
	// Parse Stock Data
	public static void ParseStockData (Dictionary<string, object> _dictionary, string _isMember)
	{
		// Eight holders are created up front, but only the ones used by the chosen branch end up
		// in the list. _stock01 to _stock06 are used only for members, and _stock07 only for
		// non-members.
		StockData _stock00 = new StockData();
		StockData _stock01 = new StockData();
		StockData _stock02 = new StockData();
		StockData _stock03 = new StockData();
		StockData _stock04 = new StockData();
		StockData _stock05 = new StockData();
		StockData _stock06 = new StockData();
		StockData _stock07 = new StockData();
		// Built fresh on every call, so PlayerStock is replaced as a whole rather than merged with
		// earlier stock.
		List<StockData> _stockDataList = new List<StockData>();
		
		// The flag is compared as text, ignoring case. "True", "TRUE" and "true" all select the
		// member layout. Any other value, including null, falls to the else branch.
		if (String.Equals (_isMember, "True", StringComparison.OrdinalIgnoreCase))
		{
			// Member layout: seven entries in the fixed order Coin, Gem1, Gem2, Gem3, Gem4, Gem5,
			// Gem6, all typed Vip. An entry is added even when its key is missing, so the list
			// length is always 7. An entry without a key keeps the amount StockData starts with.
			_stock00.type = StockData.StockType.Vip;
			_stock00.grade = "Coin";
			// Coin is read in both branches, so it is always the first entry whatever the
			// membership flag.
			if (_dictionary.ContainsKey ("Coin"))
			{
				_stock00.amount = _dictionary["Coin"].ToString();
			}
			_stockDataList.Add (_stock00);
			
			_stock01.type = StockData.StockType.Vip;
			_stock01.grade = "Gem1";
			if (_dictionary.ContainsKey ("Gem1"))
			{
				_stock01.amount = _dictionary["Gem1"].ToString();
			}
			_stockDataList.Add (_stock01);
			
			_stock02.type = StockData.StockType.Vip;
			_stock02.grade = "Gem2";
			if (_dictionary.ContainsKey ("Gem2"))
			{
				_stock02.amount = _dictionary["Gem2"].ToString();
			}
			_stockDataList.Add (_stock02);
			
			_stock03.type = StockData.StockType.Vip;
			_stock03.grade = "Gem3";
			if (_dictionary.ContainsKey ("Gem3"))
			{
				_stock03.amount = _dictionary["Gem3"].ToString();
			}
			_stockDataList.Add (_stock03);
			
			_stock04.type = StockData.StockType.Vip;
			_stock04.grade = "Gem4";
			if (_dictionary.ContainsKey ("Gem4"))
			{
				_stock04.amount = _dictionary["Gem4"].ToString();
			}
			_stockDataList.Add (_stock04);
			
			_stock05.type = StockData.StockType.Vip;
			_stock05.grade = "Gem5";
			if (_dictionary.ContainsKey ("Gem5"))
			{
				_stock05.amount = _dictionary["Gem5"].ToString();
			}
			_stockDataList.Add (_stock05);
			
			_stock06.type = StockData.StockType.Vip;
			_stock06.grade = "Gem6";
			if (_dictionary.ContainsKey ("Gem6"))
			{
				_stock06.amount = _dictionary["Gem6"].ToString();
			}
			_stockDataList.Add (_stock06);
		}
		else
		{
			// Non-member layout: two entries, Coin then Gold, both typed User, so the list length
			// is always 2. Code that indexes PlayerStock must allow for either length.
			_stock00.type = StockData.StockType.User;
			_stock00.grade = "Coin";
			if (_dictionary.ContainsKey ("Coin"))
			{
				_stock00.amount = _dictionary["Coin"].ToString();
			}
			_stockDataList.Add (_stock00);
			
			// Gold is read only for non-members, and the Gem keys only for members. A payload
			// holding both sets still yields only one layout.
			_stock07.type = StockData.StockType.User;
			_stock07.grade = "Gold";
			if (_dictionary.ContainsKey ("Gold"))
			{
				_stock07.amount = _dictionary["Gold"].ToString();
			}
			_stockDataList.Add (_stock07);
		}

		// Publishes the finished list in one assignment, so PlayerStock never holds a half-built
		// layout.
		PlayerData.Instance.PlayerStock = _stockDataList;

		// Logs only the grade labels. For a member the output is Coin, Gem1 up to Gem6; for a
		// non-member it is Coin, Gold.
		for (int i = 0; i < _stockDataList.Count; i++)
		{
			Debug.Log (_stockDataList[i].grade);
		}
	}

	// Parse Friend Data
	public static void ParseFriendData (Dictionary<string, object> _dictionary)
	{
		// This variable is reassigned to each list element inside the loop. The dictionary created
		// here is never read.
		Dictionary<string, object> _friendDictionary = new Dictionary<string, object>();
		List<object> _friendList = new List<object>();
		List<FriendData> _friendDataList = new List <FriendData>();

		// Without "UserList" the loop runs zero times and FriendList becomes an empty list, not
		// null. Earlier friends are therefore cleared.
		if (_dictionary.ContainsKey ("UserList"))
		{
			// Expects a List<object> of per-user dictionaries. Any other container type throws
			// here, before FriendList is touched.
			_friendList = (List<object>)_dictionary["UserList"];
		}

		for (int i = 0; i < _friendList.Count; i++)
		{
			FriendData _friendData = new FriendData();

			// Each element must itself be a Dictionary<string, object>. The elements map to
			// FriendData in the same order as the server list.
			_friendDictionary = (Dictionary<string, object>)_friendList[i];

			if (_friendDictionary.ContainsKey("UserID"))
			{
				_friendData.ID = _friendDictionary["UserID"].ToString();
			}
			if (_friendDictionary.ContainsKey ("Rank"))
			{
				_friendData.Rank = _friendDictionary["Rank"].ToString();
			}
			if (_friendDictionary.ContainsKey ("RankPoints"))
			{
				_friendData.RankPoint = _friendDictionary["RankPoints"].ToString();
			}
			if (_friendDictionary.ContainsKey ("UserName"))
			{
				_friendData.Name = _friendDictionary["UserName"].ToString();
			}
			if (_friendDictionary.ContainsKey ("ProfilePic"))
			{
				_friendData.ProfilePicURL = _friendDictionary["ProfilePic"].ToString();
			}			

			_friendDataList.Add (_friendData);
		}

		// Replaces the whole friend list. The list is not merged with, or checked for duplicates
		// against, earlier friends.
		PlayerData.Instance.FriendList = _friendDataList;
	}

	// Parse Searched User Data
	public static void ParseSearchedUserData (List <object> _list)
	{
		// Unlike the other list parsers, this one receives the array itself rather than a wrapping
		// dictionary. An empty _list stores an empty SearchedUsers list.
		Dictionary<string, object> _dictionary = new Dictionary<string, object>();
		List <FriendData> _searchedUserList = new List<FriendData>();

		for (int i = 0; i < _list.Count; i++)
		{
			FriendData _searchedUserData = new FriendData();

			// Only UserID, UserName and ProfilePic are read for search results. Rank and RankPoint
			// stay at FriendData's defaults.
			_dictionary = (Dictionary<string, object>)_list[i];

			if (_dictionary.ContainsKey ("UserID"))
			{
				_searchedUserData.ID = _dictionary["UserID"].ToString();
			}
			
			if (_dictionary.ContainsKey ("UserName"))
			{
				_searchedUserData.Name = _dictionary["UserName"].ToString();
			}
			if (_dictionary.ContainsKey ("ProfilePic"))
			{
				_searchedUserData.ProfilePicURL = _dictionary["ProfilePic"].ToString();
			}

			Debug.Log ("SearchedUser ID: " + _searchedUserData.ID);
			Debug.Log ("SearchedUser Name: " + _searchedUserData.Name);
			Debug.Log ("SearchedUser ProfilePicURL: " + _searchedUserData.ProfilePicURL);

			_searchedUserList.Add (_searchedUserData);
		}

		// Overwrites the previous search results entirely, so each search replaces the last one.
		InfoData.Instance.SearchedUsers = _searchedUserList;
	}

	/// <summary>
	/// Updates ButtonAvailablityData.Instance in place, one flag per key present. Keys that are
	/// absent leave that button's earlier value untouched. A partial payload therefore changes only
	/// the buttons it names.
	/// </summary>
	public static void ParseButtonAvailabilityData (Dictionary<string, object> _dictionary)
	{
		if (_dictionary.ContainsKey ("Play"))
		{
			ButtonAvailablityData.Instance.Play = _dictionary["Play"].ToString();
		}
		if (_dictionary.ContainsKey ("PlayPractice"))
		{
			ButtonAvailablityData.Instance.PlayPractice = _dictionary["PlayPractice"].ToString();
		}
		if (_dictionary.ContainsKey ("PlayQuickMatch"))
		{
			ButtonAvailablityData.Instance.PlayQuickMatch = _dictionary["PlayQuickMatch"].ToString();
		}
		if (_dictionary.ContainsKey ("PlayGrpChallenge"))
		{
			// The server key spellings differ from the property names here ("PlayGrpChallenge",
			// and later "CtrlCenter"). Renaming either side breaks the mapping silently, because a
			// missing key is simply skipped.
			ButtonAvailablityData.Instance.PlayGroupChallenge = _dictionary["PlayGrpChallenge"].ToString();
		}
		if (_dictionary.ContainsKey ("PlayTournament"))
		{
			ButtonAvailablityData.Instance.PlayTournament = _dictionary["PlayTournament"].ToString();
		}		
		if (_dictionary.ContainsKey ("CtrlCenter"))
		{
			ButtonAvailablityData.Instance.ControlCenter = _dictionary["CtrlCenter"].ToString();
		}
		if (_dictionary.ContainsKey ("News"))
		{
			ButtonAvailablityData.Instance.News = _dictionary["News"].ToString();
		}
		if (_dictionary.ContainsKey ("Notification"))
		{
			ButtonAvailablityData.Instance.Notification = _dictionary["Notification"].ToString();
		}
		if (_dictionary.ContainsKey ("History"))
		{
			ButtonAvailablityData.Instance.History = _dictionary["History"].ToString();
		}
		if (_dictionary.ContainsKey ("Friend"))
		{
			ButtonAvailablityData.Instance.Friend = _dictionary["Friend"].ToString();
		}
		if (_dictionary.ContainsKey ("RankPage"))
		{
			ButtonAvailablityData.Instance.RankPage = _dictionary["RankPage"].ToString();
		}
	}

	//Parse Game Data
	public static void ParseGameData (Dictionary <string, object> _dictionary, PLEngine.GameType _gameType)
	{
		// Dispatches on the room type the caller says this payload belongs to. The switch has
		// cases only for Practice, QuickMatch, GroupChallenge and Tournament; any other GameType
		// leaves GameData unchanged.
		switch (_gameType)
		{
		case PLEngine.GameType.Practice: // Parse Room Data
		{
			// Practice always starts from a new object. Any of the three timer values missing from
			// this payload resets to PracticeRoomData's empty-string default.
			PracticeRoomData _practiceData = new PracticeRoomData();

			if (_dictionary.ContainsKey ("RemainingHours"))
			{
				_practiceData.RemainingHours = _dictionary["RemainingHours"].ToString();
			}
			if (_dictionary.ContainsKey ("RemainingMinutes"))
			{
				_practiceData.RemainingMinutes = _dictionary["RemainingMinutes"].ToString();
			}
			if (_dictionary.ContainsKey ("RemainingPlayTime"))
			{
				_practiceData.RemainingPlayTime = _dictionary["RemainingPlayTime"].ToString();
			}

			GameData.Instance.PracticeData = _practiceData;
		} break;
			
		case PLEngine.GameType.QuickMatch:
		{
			// A fresh opponent is always built, even when the room object itself is reused below.
			QuickMatchRoomData _quickMatchData = new QuickMatchRoomData();
			OpponentData _opponentQuickMatchData = new OpponentData();

			// QuickMatch is the one room that is reused rather than replaced. Bet limits and
			// GameID from an earlier payload survive when a later payload omits them. Example: a
			// first call with MinBet 10, then a call carrying only GameID, leaves MinBet at 10 and
			// sets the new GameID.
			if (GameData.Instance.QuickMatchData != null)
			{
				_quickMatchData = GameData.Instance.QuickMatchData;
			}
			
			// Bet values are stored as the raw text the server sent. Nothing here checks that
			// MinBet is at most MaxBet, or that the values are numeric.
			if (_dictionary.ContainsKey ("MinBet"))
			{
				_quickMatchData.MinBet = _dictionary["MinBet"].ToString();
			}
			if (_dictionary.ContainsKey ("MaxBet"))
			{
				_quickMatchData.MaxBet = _dictionary["MaxBet"].ToString();
			}
			if (_dictionary.ContainsKey ("BetInterval"))
			{
				_quickMatchData.BetInterval = _dictionary["BetInterval"].ToString();
			}
			
			
			// The top-level UserName, ProfilePic and Rank in a QuickMatch payload describe the
			// opponent, not the local player.
			if (_dictionary.ContainsKey ("UserName"))
			{
				_opponentQuickMatchData.Name = _dictionary["UserName"].ToString();
			}
			if (_dictionary.ContainsKey ("ProfilePic"))
			{
				_opponentQuickMatchData.ProfilePicURL = _dictionary["ProfilePic"].ToString();
			}
			if (_dictionary.ContainsKey ("Rank"))
			{
				_opponentQuickMatchData.Rank = _dictionary["Rank"].ToString();
			}
			
			if (_dictionary.ContainsKey ("GameID"))
			{
				_quickMatchData.GameID = _dictionary["GameID"].ToString();
			}
			
			// Always overwrites Opponent. A payload without opponent keys therefore clears the
			// earlier opponent to an empty OpponentData, unlike the bet fields.
			_quickMatchData.Opponent = _opponentQuickMatchData;
			
			GameData.Instance.QuickMatchData = _quickMatchData;
			
		} break;
			
		case PLEngine.GameType.GroupChallenge:
		{
			// These placeholder instances are replaced by the casts inside the loop. Only
			// _groupChallengeList is published.
			List<object> _groupChallengeDataList = new List<object> ();
			Dictionary <string, object> _groupChallengeDictionary = new Dictionary<string, object>();
			
			List<GroupChallengeRoomData> _groupChallengeList = new List<GroupChallengeRoomData>();
			
			List<object> _opponentList = new List<object> ();
			Dictionary <string, object> _opponentDictionary = new Dictionary<string, object>();
			
			// Without "games" the loop is skipped and GroupChallengeData is set to an empty list.
			if (_dictionary.ContainsKey ("games"))
			{
				_groupChallengeDataList = (List<object>)_dictionary["games"];
			}
			
			for (int i = 0; i < _groupChallengeDataList.Count; i++)
			{
				GroupChallengeRoomData _groupChallengeData = new GroupChallengeRoomData();
				List<OpponentData> _opponentDataList = new List<OpponentData>();
				
				// Each game entry must be a Dictionary<string, object>. One malformed entry aborts
				// the whole parse, and GroupChallengeData keeps its previous list.
				_groupChallengeDictionary = (Dictionary<string, object>)_groupChallengeDataList[i];
				
				if (_groupChallengeDictionary.ContainsKey ("name"))
				{
					_groupChallengeData.Name = _groupChallengeDictionary["name"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("type"))
				{
					_groupChallengeData.Type = _groupChallengeDictionary["type"].ToString();
				}	
				if (_groupChallengeDictionary.ContainsKey ("status"))
				{
					_groupChallengeData.Status = _groupChallengeDictionary["status"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("size"))
				{
					_groupChallengeData.Size = _groupChallengeDictionary["size"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("current"))
				{
					// "current" holds the number of players who have joined so far, beside "size"
					// for the room capacity. Both stay as text.
					_groupChallengeData.CurrentSize = _groupChallengeDictionary["current"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("gemType"))
				{
					_groupChallengeData.GemType = _groupChallengeDictionary["gemType"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("gems"))
				{
					_groupChallengeData.GemAmount = _groupChallengeDictionary["gems"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("date"))
				{
					_groupChallengeData.Date = _groupChallengeDictionary["date"].ToString();
				}
				if (_groupChallengeDictionary.ContainsKey ("id"))
				{
					// The game's "id" goes into GameID, which writes the gameID field inherited
					// from RoomData.
					_groupChallengeData.GameID = _groupChallengeDictionary["id"].ToString();
				}
				
				
				// When "players" is absent, OpponentDataList is never assigned. It keeps the null
				// that GroupChallengeRoomData starts with, so readers must check for null rather
				// than expect an empty list.
				if (_groupChallengeDictionary.ContainsKey ("players"))
				{
					_opponentList = (List<object>)_groupChallengeDictionary["players"];
					
					for (int j = 0; j < _opponentList.Count; j++)
					{
						OpponentData _opponentData = new OpponentData();
						
						_opponentDictionary = (Dictionary<string, object>)_opponentList[j];
						
						if (_opponentDictionary.ContainsKey ("UserName"))
						{
							_opponentData.Name = _opponentDictionary["UserName"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("ProfilePic"))
						{
							_opponentData.ProfilePicURL = _opponentDictionary["ProfilePic"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("Rank"))
						{
							_opponentData.Rank = _opponentDictionary["Rank"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("RankPoints"))
						{
							_opponentData.RankPoint = _opponentDictionary["RankPoints"].ToString();
						}
						
						_opponentDataList.Add (_opponentData);
					}
					
					// Each game gets its own list, created at the top of this iteration. Opponents
					// from one game never leak into another.
					_groupChallengeData.OpponentDataList = _opponentDataList;
				}
				
				_groupChallengeList.Add (_groupChallengeData);
			}
			
			GameData.Instance.GroupChallengeData = _groupChallengeList;
		} break;
			
		case PLEngine.GameType.Tournament:
		{
			// Tournament always starts from a new TournamentRoomData, so every field missing from
			// this payload is reset to that type's default.
			TournamentRoomData _tournamentData = new TournamentRoomData();
			
			if (_dictionary.ContainsKey ("TournamentStatus"))
			{
				_tournamentData.Status = _dictionary["TournamentStatus"].ToString();
			}
			if (_dictionary.ContainsKey ("Period"))
			{
				_tournamentData.Period = _dictionary["Period"].ToString();
			}
			if (_dictionary.ContainsKey ("PlayerRank"))
			{
				_tournamentData.PlayerRank = _dictionary["PlayerRank"].ToString();
			}
			if (_dictionary.ContainsKey ("GemType"))
			{
				_tournamentData.GemType = _dictionary["GemType"].ToString();
			}
			if (_dictionary.ContainsKey ("GemAmount"))
			{
				_tournamentData.GemAmount = _dictionary["GemAmount"].ToString();
			}
			if (_dictionary.ContainsKey ("PrizePoolType"))
			{
				_tournamentData.PrizePoolType = _dictionary["PrizePoolType"].ToString();
			}
			if (_dictionary.ContainsKey ("PrizePoolAmount"))
			{
				_tournamentData.PrizePoolAmount = _dictionary["PrizePoolAmount"].ToString();
			}

			// Replaces any earlier tournament snapshot as a whole.
			GameData.Instance.TournamentData = _tournamentData;
		} break;
		}
	}
	
	// Parse Notification List Data
	public static void ParseNotificationListData (Dictionary<string, object> _dictionary)
	{
		// Overwritten by the per-element cast in the loop; the initial dictionary is unused.
		Dictionary<string, object> _notificationListDictionary = new Dictionary<string, object>();
		List<object> _notificationList = new List<object>();
		List<NotificationData> _notificationDataList = new List <NotificationData>();
		
		// Reads the "notifications" array. A missing key publishes an empty list, which clears old
		// notifications.
		if (_dictionary.ContainsKey ("notifications"))
		{
			_notificationList = (List<object>)_dictionary["notifications"];
		}
		
		for (int i = 0; i < _notificationList.Count; i++)
		{
			NotificationData _notificationData = new NotificationData();
			
			// Keys inside each entry are lower-case ("notificationid", "notificationtype",
			// "notification_date", "content"). They must match exactly.
			_notificationListDictionary = (Dictionary<string, object>)_notificationList[i];
			
			if (_notificationListDictionary.ContainsKey ("notificationid"))
			{
				_notificationData.ID = _notificationListDictionary["notificationid"].ToString();
			}
			if (_notificationListDictionary.ContainsKey ("notificationtype"))
			{
				_notificationData.Type = _notificationListDictionary["notificationtype"].ToString();
			}
			if (_notificationListDictionary.ContainsKey ("notification_date"))
			{
				_notificationData.Date = _notificationListDictionary["notification_date"].ToString();
			}
			if (_notificationListDictionary.ContainsKey ("content"))
			{
				_notificationData.Content = _notificationListDictionary["content"].ToString();
			}

			Debug.Log ("Notification ID: " + _notificationData.ID);
			Debug.Log ("Notification Type: " + _notificationData.Type);
			Debug.Log ("Notification Date: " + _notificationData.Date);
			Debug.Log ("Notification Content: " + _notificationData.Content);
			
			_notificationDataList.Add (_notificationData);
		}
		
		// Publishes the full list in server order, replacing the previous one.
		InfoData.Instance.Notification = _notificationDataList;
	}	
	
	/// <summary>
	/// Handles a push-style payload that may carry a "UserList" of friend requests, a "games" list,
	/// or both. Each part is processed only when its key is present. Unlike the list parsers, this
	/// method stores single objects, not lists.
	/// </summary>
	public static void ParseNotificationData (Dictionary<string, object> _dictionary)
	{
		// -------- Friend Request -----------
		if (_dictionary.ContainsKey ("UserList"))
		{
			Dictionary<string, object> _friendRequestDictionary = new Dictionary<string, object> ();
			List<object> _friendRequestList = new List<object>();
			// This repeats the outer check, so inside the block it is always true and the cast
			// always runs.
			if (_dictionary.ContainsKey ("UserList"))
			{
				_friendRequestList = (List<object>)_dictionary["UserList"];
			}
			
			for (int i = 0; i < _friendRequestList.Count; i++)
			{
				FriendData _friendRequestData = new FriendData();
				// Every element must be a Dictionary<string, object>, or the cast throws and the
				// remaining requests are not processed.
				_friendRequestDictionary = (Dictionary<string, object>)_friendRequestList[i];
				
				if (_friendRequestDictionary.ContainsKey ("UserName"))
				{
					_friendRequestData.Name = _friendRequestDictionary["UserName"].ToString();
				}
				if (_friendRequestDictionary.ContainsKey ("ProfilePic"))
				{
					_friendRequestData.ProfilePicURL = _friendRequestDictionary["ProfilePic"].ToString();
				}
				if (_friendRequestDictionary.ContainsKey ("Rank"))
				{
					_friendRequestData.Rank = _friendRequestDictionary["Rank"].ToString();
				}
				if (_friendRequestDictionary.ContainsKey ("RankPoints"))
				{
					_friendRequestData.RankPoint = _friendRequestDictionary["RankPoints"].ToString();
				}
				if (_friendRequestDictionary.ContainsKey ("UserID"))
				{
					_friendRequestData.ID = _friendRequestDictionary["UserID"].ToString();
				}
				
				Debug.Log ("User Name: " + _friendRequestData.Name);
				Debug.Log ("User ID: " + _friendRequestData.ID);
				Debug.Log ("User Profile Pic URL: " + _friendRequestData.ProfilePicURL);
				Debug.Log ("User Rank: " + _friendRequestData.Rank);
				Debug.Log ("User RankPoints: " + _friendRequestData.RankPoint);
				
				// Assigned inside the loop, so each request overwrites the previous one and only
				// the last entry of UserList remains stored. An empty UserList assigns nothing and
				// keeps the earlier request.
				InfoData.Instance.NotificationFriendRequest = _friendRequestData;
			}
		}
		// --------------------------------------------
		// ----------- Notification Game ---------------
		if (_dictionary.ContainsKey ("games"))
		{
			List<object> _notificationGameList = new List<object>();
			Dictionary<string, object> _notificationGameDictionary = new Dictionary<string, object> ();
			
			// One HistoryData is created before the loop and shared by every iteration. Later
			// games overwrite fields set by earlier ones. A field present only in an earlier game
			// survives into the stored result. Example: game 1 has TournamentTier and game 2 does
			// not, so the stored object carries game 2's other fields with game 1's
			// TournamentTier.
			HistoryData _notificationGameData = new HistoryData();
			
			List<object> _opponentList = new List<object> ();
			Dictionary <string, object> _opponentDictionary = new Dictionary<string, object>();
			
			// Always true at this point, for the same reason as the UserList check above.
			if (_dictionary.ContainsKey ("games"))
			{
				_notificationGameList = (List<object>)_dictionary["games"];
			}
			
			for (int i = 0; i < _notificationGameList.Count; i++)
			{
				List<OpponentData> _opponentDataList = new List<OpponentData>();
				
				_notificationGameDictionary = (Dictionary<string, object>)_notificationGameList[i];
				
				if (_notificationGameDictionary.ContainsKey ("name"))
				{
					_notificationGameData.Name = _notificationGameDictionary["name"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("type"))
				{
					_notificationGameData.Type = _notificationGameDictionary["type"].ToString();
				}	
				if (_notificationGameDictionary.ContainsKey ("status"))
				{
					_notificationGameData.Status = _notificationGameDictionary["status"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("size"))
				{
					_notificationGameData.Size = _notificationGameDictionary["size"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("current"))
				{
					_notificationGameData.CurrentSize = _notificationGameDictionary["current"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("gemType"))
				{
					_notificationGameData.GemType = _notificationGameDictionary["gemType"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("gems"))
				{
					_notificationGameData.GemAmount = _notificationGameDictionary["gems"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("date"))
				{
					_notificationGameData.Date = _notificationGameDictionary["date"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("id"))
				{
					_notificationGameData.GameID = _notificationGameDictionary["id"].ToString();
				}
				if (_notificationGameDictionary.ContainsKey ("TournamentTier"))
				{
					_notificationGameData.TournamentTier = _notificationGameDictionary["TournamentTier"].ToString();
				}
				
				// When a game has "players", its opponent list replaces the one on the shared
				// object. A game without "players" leaves the previous game's opponents attached.
				if (_notificationGameDictionary.ContainsKey ("players"))
				{
					_opponentList = (List<object>)_notificationGameDictionary["players"];
					
					for (int j = 0; j < _opponentList.Count; j++)
					{
						OpponentData _opponentData = new OpponentData();
						
						_opponentDictionary = (Dictionary<string, object>)_opponentList[j];
						
						// Notification and history opponents also carry the result fields
						// Standing, Score and WinAmount. Room opponents do not.
						if (_opponentDictionary.ContainsKey ("Standing"))
						{
							_opponentData.Standing = _opponentDictionary["Standing"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("Score"))
						{
							_opponentData.Score = _opponentDictionary["Score"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("WinAmount"))
						{
							_opponentData.WinAmount = _opponentDictionary["WinAmount"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("Rank"))
						{
							_opponentData.Rank = _opponentDictionary["Rank"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("RankPoints"))
						{
							_opponentData.RankPoint = _opponentDictionary["RankPoints"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("UserName"))
						{
							_opponentData.Name = _opponentDictionary["UserName"].ToString();
						}
						if (_opponentDictionary.ContainsKey ("ProfilePic"))
						{
							_opponentData.ProfilePicURL = _opponentDictionary["ProfilePic"].ToString();
						}
						
						_opponentDataList.Add (_opponentData);
					}
					
					_notificationGameData.OpponentDataList = _opponentDataList;
				}
			}
			
			// Stored even when "games" is an empty list. In that case the stored object is a
			// brand-new HistoryData with no fields set.
			InfoData.Instance.NotificationGameData = _notificationGameData;
		}
		// --------------------------------------------
	}
	
	// Parse News Data
	public static void ParseNewsData (Dictionary<string, object> _dictionary)
	{
		Dictionary<string, object> _newsDictionary = new Dictionary<string, object>();
		List<object> _newsList = new List<object>();
		List<NewsData> _newsDataList = new List <NewsData>();
		
		// The array key is spelled "newss". Without it, News becomes an empty list.
		if (_dictionary.ContainsKey ("newss"))
		{
			_newsList = (List<object>)_dictionary["newss"];
		}
		
		for (int i = 0; i < _newsList.Count; i++)
		{
			NewsData _newsData = new NewsData();
			
			_newsDictionary = (Dictionary<string, object>)_newsList[i];
			
			// Start and end dates are kept as the server's text. Nothing here filters out news
			// outside its effective window.
			if (_newsDictionary.ContainsKey ("effectiveStartAt"))
			{
				_newsData.StartDate = _newsDictionary["effectiveStartAt"].ToString();
			}
			if (_newsDictionary.ContainsKey ("effectiveEndAt"))
			{
				_newsData.EndDate = _newsDictionary["effectiveEndAt"].ToString();
			}
			if (_newsDictionary.ContainsKey ("title"))
			{
				_newsData.Title = _newsDictionary["title"].ToString();
			}
			if (_newsDictionary.ContainsKey ("content"))
			{
				_newsData.Content = _newsDictionary["content"].ToString();
			}
			
			_newsDataList.Add (_newsData);
		}
		
		InfoData.Instance.News = _newsDataList;
	}	
	
	// Parse History Data
	public static void ParseHistoryData (Dictionary <string, object> _dictionary)
	{
		// Same entry layout as the group challenge list, plus TournamentTier and the per-player
		// result fields.
		List<object> _historyList = new List<object> ();
		Dictionary <string, object> _historyDictionary = new Dictionary<string, object>();
		
		List<HistoryData> _historyDataList = new List<HistoryData>();
		
		List<object> _opponentList = new List<object> ();
		Dictionary <string, object> _opponentDictionary = new Dictionary<string, object>();
		
		if (_dictionary.ContainsKey ("games"))
		{
			_historyList = (List<object>)_dictionary["games"];
		}
		
		for (int i = 0; i < _historyList.Count; i++)
		{
			List<OpponentData> _opponentDataList = new List<OpponentData>();
			// A new HistoryData is created for every game here, unlike ParseNotificationData. Each
			// list entry keeps its own fields.
			HistoryData _historyData = new HistoryData();
			
			_historyDictionary = (Dictionary<string, object>)_historyList[i];
			
			if (_historyDictionary.ContainsKey ("name"))
			{
				_historyData.Name = _historyDictionary["name"].ToString();
			}
			if (_historyDictionary.ContainsKey ("type"))
			{
				_historyData.Type = _historyDictionary["type"].ToString();
			}	
			if (_historyDictionary.ContainsKey ("status"))
			{
				_historyData.Status = _historyDictionary["status"].ToString();
			}
			if (_historyDictionary.ContainsKey ("size"))
			{
				_historyData.Size = _historyDictionary["size"].ToString();
			}
			if (_historyDictionary.ContainsKey ("current"))
			{
				_historyData.CurrentSize = _historyDictionary["current"].ToString();
			}
			if (_historyDictionary.ContainsKey ("gemType"))
			{
				_historyData.GemType = _historyDictionary["gemType"].ToString();
			}
			if (_historyDictionary.ContainsKey ("gems"))
			{
				_historyData.GemAmount = _historyDictionary["gems"].ToString();
			}
			if (_historyDictionary.ContainsKey ("date"))
			{
				_historyData.Date = _historyDictionary["date"].ToString();
			}
			if (_historyDictionary.ContainsKey ("id"))
			{
				_historyData.GameID = _historyDictionary["id"].ToString();
			}
			if (_historyDictionary.ContainsKey ("TournamentTier"))
			{
				_historyData.TournamentTier = _historyDictionary["TournamentTier"].ToString();
			}
			
			// As with group challenges, OpponentDataList stays unassigned when "players" is
			// missing.
			if (_historyDictionary.ContainsKey ("players"))
			{
				_opponentList = (List<object>)_historyDictionary["players"];
				
				for (int j = 0; j < _opponentList.Count; j++)
				{
					OpponentData _opponentData = new OpponentData();
					
					_opponentDictionary = (Dictionary<string, object>)_opponentList[j];
					
					if (_opponentDictionary.ContainsKey ("Standing"))
					{
						_opponentData.Standing = _opponentDictionary["Standing"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("Score"))
					{
						_opponentData.Score = _opponentDictionary["Score"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("WinAmount"))
					{
						_opponentData.WinAmount = _opponentDictionary["WinAmount"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("Rank"))
					{
						_opponentData.Rank = _opponentDictionary["Rank"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("RankPoints"))
					{
						_opponentData.RankPoint = _opponentDictionary["RankPoints"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("UserName"))
					{
						_opponentData.Name = _opponentDictionary["UserName"].ToString();
					}
					if (_opponentDictionary.ContainsKey ("ProfilePic"))
					{
						_opponentData.ProfilePicURL = _opponentDictionary["ProfilePic"].ToString();
					}
					
					_opponentDataList.Add (_opponentData);
				}
				
				_historyData.OpponentDataList = _opponentDataList;
			}
			
			_historyDataList.Add (_historyData);
		}
		
		// Publishes the history list in server order, replacing any earlier history.
		InfoData.Instance.History = _historyDataList;
	}
	
	// Parse Top Rank Data
	public static void ParseTopRankData (Dictionary<string, object> _dictionary)
	{
		// Same "UserList" shape as ParseFriendData, but UserID is not read. Top-rank entries have
		// no ID set by this method.
		Dictionary<string, object> _friendDictionary = new Dictionary<string, object>();
		List<object> _friendList = new List<object>();
		List<FriendData> _friendDataList = new List <FriendData>();
		
		if (_dictionary.ContainsKey ("UserList"))
		{
			_friendList = (List<object>)_dictionary["UserList"];
		}
		
		for (int i = 0; i < _friendList.Count; i++)
		{
			FriendData _friendData = new FriendData();
			
			_friendDictionary = (Dictionary<string, object>)_friendList[i];
			
			if (_friendDictionary.ContainsKey ("UserName"))
			{
				_friendData.Name = _friendDictionary["UserName"].ToString();
			}
			if (_friendDictionary.ContainsKey ("ProfilePic"))
			{
				_friendData.ProfilePicURL = _friendDictionary["ProfilePic"].ToString();
			}	
			if (_friendDictionary.ContainsKey ("Rank"))
			{
				_friendData.Rank = _friendDictionary["Rank"].ToString();
			}
			if (_friendDictionary.ContainsKey ("RankPoints"))
			{
				_friendData.RankPoint = _friendDictionary["RankPoints"].ToString();
			}			
			
			_friendDataList.Add (_friendData);
		}
		
		// Replaces the top-rank leaderboard as a whole. An absent "UserList" stores an empty list.
		InfoData.Instance.TopRankUsers = _friendDataList;
	}
	
	// Parse Personal Rank Data
	public static void ParsePersonalRankData (Dictionary<string, object> _dictionary)
	{
		// Identical reading to ParseTopRankData. Only the destination differs.
		Dictionary<string, object> _friendDictionary = new Dictionary<string, object>();
		List<object> _friendList = new List<object>();
		List<FriendData> _friendDataList = new List <FriendData>();
		
		if (_dictionary.ContainsKey ("UserList"))
		{
			_friendList = (List<object>)_dictionary["UserList"];
		}
		
		for (int i = 0; i < _friendList.Count; i++)
		{
			FriendData _friendData = new FriendData();
			
			_friendDictionary = (Dictionary<string, object>)_friendList[i];
			
			if (_friendDictionary.ContainsKey ("UserName"))
			{
				_friendData.Name = _friendDictionary["UserName"].ToString();
			}
			if (_friendDictionary.ContainsKey ("ProfilePic"))
			{
				_friendData.ProfilePicURL = _friendDictionary["ProfilePic"].ToString();
			}	
			if (_friendDictionary.ContainsKey ("Rank"))
			{
				_friendData.Rank = _friendDictionary["Rank"].ToString();
			}
			if (_friendDictionary.ContainsKey ("RankPoints"))
			{
				_friendData.RankPoint = _friendDictionary["RankPoints"].ToString();
			}			
			
			_friendDataList.Add (_friendData);
		}
		
		// Stores a list, even though the property name is singular. The caller decides which entry
		// is the player.
		InfoData.Instance.PersonalRankUser = _friendDataList;
	}
	
	// Join Json Dictionary Data
	public static Dictionary<string, object> JoinJsonDictionaryData (Dictionary<string, object> _dictA, Dictionary<string, object> _dictB)
	{
		// Copies entries from _dictB into _dictA. On a duplicate key, _dictA keeps its own value.
		// Example: A = {x:1}, B = {x:2, y:3} gives {x:1, y:3}. A non-null _dictA is modified in
		// place and returned. A null _dictB throws when enumerated.
		foreach (KeyValuePair<string, object> pair in _dictB)
		{
			// A null _dictA is replaced with a new dictionary on the first pair. If _dictB is also
			// empty, the loop never runs and null is returned.
			if (_dictA == null)
			{
				_dictA = new Dictionary<string, object>();
				_dictA.Add (pair.Key, pair.Value);
			}
			else if (_dictA != null && !_dictA.ContainsKey (pair.Key))
			{
				// Add is only reached for keys that are not already present, so it cannot throw on
				// duplicates.
				_dictA.Add (pair.Key, pair.Value);
			}
		}
		
		// Returns the same instance that was passed in when _dictA was non-null, so callers
		// holding _dictA see the merged keys too.
		return _dictA;
	}
	
	// Parse Country Data
	public static void ParseCountryData (Dictionary<string, object> _dictionary)
	{
		// Holds the current element; the initial instance is replaced in the loop.
		Dictionary<string, object> _dictionarydata = new Dictionary<string, object>();
		Dictionary<string, string > _countryDictionary = new Dictionary<string, string>();
		List <object> _countryList = new List<object>();
		List <string> _dropDownList = new List<string>();
		
		if (_dictionary.ContainsKey ("countries"))
		{
			_countryList = (List<object>)_dictionary["countries"];
		}
		
		for (int i = 0; i < _countryList.Count; i++)
		{
			// Reset for each entry, so a missing "id" or "name" cannot carry a value over from the
			// previous country.
			string _countryID = string.Empty;
			string _countryName = string.Empty;
			
			_dictionarydata = (Dictionary<string, object>)_countryList[i];
			
			if (_dictionarydata.ContainsKey ("id"))
			{
				_countryID = _dictionarydata["id"].ToString();
			}
			
			if (_dictionarydata.ContainsKey ("name"))
			{
				_countryName = _dictionarydata["name"].ToString();
			}
			
			// Maps display name to ID for lookups from a drop-down choice. Dictionary.Add throws
			// ArgumentException on a repeated name. Because the singleton is written only after
			// the loop, such a failure leaves CountryData unchanged.
			_countryDictionary.Add (_countryName, _countryID);
			
			// The drop-down list keeps server order. Its positions line up with the names used as
			// keys above.
			_dropDownList.Add (_countryName);
		}
		
		// Both members are assigned together after a complete pass. The dictionary and the list
		// always describe the same set of countries.
		CountryData.Instance.CountryDictionary = _countryDictionary;
		CountryData.Instance.CountryList = _dropDownList;
	}
	
	// Parse Texture Data
	public static void ParseTextureData (WWW _www)
	{
		// 1. convert texture2d to sprite
		Sprite _sprite = Sprite.Create (_www.texture, new Rect (0, 0, _www.texture.width, _www.texture.height), new Vector2 (0.5f, 0.5f), 100f);
		
		// 2. change to playerdata
		PlayerData.Instance.ProfilePicTexture = _sprite;
	}
}
#endregion
#endregion

#region Game Data

#region Practice Data
/// <summary>
/// Holds the three countdown values from a Practice payload as text. ParseGameData always builds a
/// new instance, so unset values read as the empty-string initialisers below.
/// </summary>
public class PracticeRoomData
{
	#region Game Data Attribute
	/// <summary>
	/// Starts as string.Empty rather than null, so this room's getters never return null before
	/// parsing. The group challenge fields below have no initialiser and start as null.
	/// </summary>
	private string remainingHours = string.Empty;
	private string remainingMinutes = string.Empty;

	private string remainingPlayTime = string.Empty;
	#endregion

	#region Constructor
	public PracticeRoomData ()
	{
	}
	#endregion

	#region Getter/Setter
	public string RemainingHours
	{
		set
		{
			remainingHours = value;
		}
		get
		{
			return remainingHours;
		}
	}
	
	public string RemainingMinutes
	{
		set
		{
			remainingMinutes = value;
		}
		get
		{
			return remainingMinutes;
		}
	}
	public string RemainingPlayTime
	{
		set
		{
			remainingPlayTime = value;
		}
		get
		{
			return remainingPlayTime;
		}
	}
	#endregion
}
#endregion

#region Group Challenge Data
/// <summary>
/// Room record for one group challenge entry. Capacity, player count and gem stake are kept as the
/// server's raw strings. It is sealed and inherits from RoomData.
/// </summary>
public sealed class GroupChallengeRoomData : RoomData
{
	#region GroupChallenge Data Attribute
	/// <summary>
	/// None of these fields has an initialiser, so any property whose key was absent in the payload
	/// returns null.
	/// </summary>
	private string name;
	private string type;
	private string status;
	private string size;
	/// <summary>
	/// Compared with Size for room capacity. Both are strings, so callers must parse them before
	/// comparing.
	/// </summary>
	private string currentSize;	// Number of Current Players
	private string gemType;
	private string gemAmount;
	private string date;

	/// <summary>
	/// Left null unless the entry carried "players". Otherwise it holds a list built for this room
	/// alone.
	/// </summary>
	private List<OpponentData> opponentDataList;
	#endregion

	#region Getter/Setter
	/// <summary>
	/// Backs onto gameID, which is not declared in this class and so comes from RoomData. The value
	/// is kept in the base type.
	/// </summary>
	public string GameID
	{
		set
		{
			gameID = value;
		}
		get
		{
			return gameID;
		}
	}

	public string Name
	{
		set
		{
			name = value;
		}
		get
		{
			return name;
		}
	}
	public string Type
	{
		set
		{
			type = value;
		}
		get
		{
			return type;
		}
	}
	public string Status
	{
		set
		{
			status = value;
		}
		get
		{
			return status;
		}
	}
	public string Size
	{
		set
		{
			size = value;
		}
		get
		{
			return size;
		}
	}
	public string CurrentSize
	{
		set
		{
			currentSize = value;
		}
		get
		{
			return currentSize;
		}
	}
	public string GemType
	{
		set
		{
			gemType = value;
		}
		get
		{
			return gemType;
		}
	}
	public string GemAmount
	{
		set
		{
			gemAmount = value;
		}
		get
		{
			return gemAmount;
		}
	}
	public string Date
	{
		set
		{
			date = value;
		}
		get
		{
			return date;
		}
	}
	
	public List<OpponentData> OpponentDataList
	{
		set
		{
			opponentDataList = value;
		}
		get
		{
			return opponentDataList;
		}
	}
	#endregion
}
#endregion

#region Tournament Data
#endregion Tournament Data

#region QuickMatch Data
#endregion QuickMatch Data

#region GameData

#region Instance
/// <summary>
/// Process-wide store for the latest room snapshot of each game type. ParseGameData writes it and
/// other code reads it.
/// </summary>
public sealed class GameData
{
	/// <summary>
	/// Created once during type initialisation and never replaced, so every reader shares the same
	/// instance. The field is readonly, but its members are freely settable.
	/// </summary>
	public static readonly GameData Instance = new GameData();

	/// <summary>
	/// All four members start null until the matching ParseGameData case runs. QuickMatchData is
	/// also read by that method, to decide whether to reuse the existing object.
	/// </summary>
	private PracticeRoomData practiceData;
	private QuickMatchRoomData quickMatchData;
	private List<GroupChallengeRoomData> groupChallengeData;
	private TournamentRoomData tournamentData;
	
	#region Getter/Setter
	public PracticeRoomData PracticeData
	{
		get
		{
			return practiceData;
		}
		set
		{
			practiceData = value;
		}
	}
	
	public QuickMatchRoomData QuickMatchData
	{
		get
		{
			return quickMatchData;
		}
		set
		{
			quickMatchData = value;
		}
	}
	
	public List<GroupChallengeRoomData> GroupChallengeData
	{
		get
		{
			return groupChallengeData;
		}
		set
		{
			groupChallengeData = value;
		}
	}
	
	public TournamentRoomData TournamentData
	{
		get
		{
			return tournamentData;
		}
		set
		{
			tournamentData = value;
		}
	}
	#endregion
		
}
#endregion

#endregion

#endregion

/*
 * Converts a game-history record, held as nested IDictionary and IList values, into a
 * PLHistoryData object, and a list of such records into a list. ParseHistoryData reads either a
 * "pvp" record, filling game, host and guest, or a "tournament" record, filling game, guestList
 * from every guest entry, and me with its position. ParseHistoryDataArray calls it once per
 * element. Each participant is read the same way: profile stats come from a nested "player"
 * dictionary, match results from the dictionary around it, and a ranking label is derived from the
 * level.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using P31RestKit;

namespace PLHistoryDataObject
{
	/// <summary>
	/// Holds no state: both methods only read their input and return newly built objects.
	/// </summary>
	static class PLHistoryDataHelper
	{
		/// <summary>
		/// Only one branch is read. A record with a "pvp" key is never checked for "tournament",
		/// and one with neither key returns the new object unchanged. Within a branch each section
		/// (game, host, guest, me) is optional, but once a section is present its unguarded keys
		/// are required. A missing key, or a value that fails to parse or cast, throws, so no
		/// partial result is returned.
		/// </summary>
		public static PLHistoryData ParseHistoryData (IDictionary d)
		{
			// The nested game, host, guest and me objects and guestList are written to but never
			// created here, so a new PLHistoryData must already hold them.
			PLHistoryData historyData = new PLHistoryData ();
			if (d.Contains ("pvp")) {
				IDictionary history = (IDictionary)d ["pvp"];
				if (history.Contains ("game")) {
					IDictionary game = (IDictionary)history ["game"];
					historyData.game.type = game ["type"].ToString ();
					historyData.game.status = game ["status"].ToString ();
					// Values are turned into text and then parsed, so a field is accepted whether
					// it arrives as a boxed number or as a string; a fractional value such as 3.5
					// becomes "3.5" and makes int.Parse throw.
					historyData.game.size = int.Parse (game ["size"].ToString ());
					historyData.game.current = int.Parse (game ["current"].ToString ());
					historyData.game.gemType = game ["gemType"].ToString ();
					historyData.game.gems = int.Parse (game ["gems"].ToString ());
					// DateTime.Parse uses the current culture, so which date texts are accepted
					// can depend on device settings.
					historyData.game.date = DateTime.Parse (game ["date"].ToString ());
					historyData.game.id = long.Parse (game ["id"].ToString ());
				}
				if (history.Contains ("host")) {
					IDictionary host = (IDictionary)history ["host"];
					// Profile figures live under the nested "player" dictionary, while role,
					// status, score and win are read from the host dictionary itself.
					IDictionary player = (IDictionary)host ["player"];
					historyData.host.email = player ["email"].ToString ();
					// Unlike the numeric fields, isFriend is unboxed directly, so the value must
					// already be a bool; a string such as "true" throws InvalidCastException.
					historyData.host.isFriend = (bool)player ["isFriend"];
					historyData.host.bestScore = double.Parse (player ["bestScore"].ToString ());
					historyData.host.averageScore = double.Parse (player ["averageScore"].ToString ());
					// Level is optional. When it is absent, level keeps the value the new object
					// already holds, and the ranking below is derived from that value.
					if (player.Contains ("level")) {
						historyData.host.level = int.Parse (player ["level"].ToString ());
					}
					// Ranking bands are half-open: 0–9 beginner, 10–19 intermediate, 20–39
					// advanced, 40–59 professional, 60–79 world class, 80–99 superstar, and
					// exactly 100 legend. For level 35 the first two tests fail and the test
					// against 40 matches, giving "advanced". A negative level falls into beginner,
					// and a level above 100 matches no branch, leaving ranking as it was.
					if (historyData.host.level < 10) {
						historyData.host.ranking = "beginner";
					} else if (historyData.host.level < 20) {
						historyData.host.ranking = "intermediate";
					} else if (historyData.host.level < 40) {
						historyData.host.ranking = "advanced";
					} else if (historyData.host.level < 60) {
						historyData.host.ranking = "professional";
					} else if (historyData.host.level < 80) {
						historyData.host.ranking = "world class";
					} else if (historyData.host.level < 100) {
						historyData.host.ranking = "superstar";
					} else if (historyData.host.level == 100) {
						historyData.host.ranking = "legend";
					}
					historyData.host.winCount = int.Parse (player ["winCount"].ToString ());
					historyData.host.loseCount = int.Parse (player ["loseCount"].ToString ());
					historyData.host.gameCount = int.Parse (player ["gameCount"].ToString ());
					historyData.host.coinCount = int.Parse (player ["coinCount"].ToString ());
					historyData.host.gemCount = int.Parse (player ["gemCount"].ToString ());
					// Record is optional; when it is absent the field is left as it was.
					if (player.Contains ("record")) {
						historyData.host.record = player ["record"].ToString ();
					}
					historyData.host.roles = player ["roles"].ToString ();
					historyData.host.log = player ["log"].ToString ();
					historyData.host.id = long.Parse (player ["id"].ToString ());
					historyData.host.refId = player ["refId"].ToString ();
					historyData.host.name = player ["name"].ToString ();
					historyData.host.role = host ["role"].ToString ();
					historyData.host.status = host ["status"].ToString ();
					historyData.host.score = double.Parse (host ["score"].ToString ());
					historyData.host.win = int.Parse (host ["win"].ToString ());
				}
				if (history.Contains ("guest")) {
					// The guest is read with the same key layout and ranking bands as the host.
					IDictionary guest = (IDictionary)history ["guest"];
					IDictionary player = (IDictionary)guest ["player"];
					historyData.guest.email = player ["email"].ToString ();
					historyData.guest.isFriend = (bool)player ["isFriend"];
					historyData.guest.bestScore = double.Parse (player ["bestScore"].ToString ());
					historyData.guest.averageScore = double.Parse (player ["averageScore"].ToString ());
					if (player.Contains ("level")) {
						historyData.guest.level = int.Parse (player ["level"].ToString ());
					}
					if (historyData.guest.level < 10) {
						historyData.guest.ranking = "beginner";
					} else if (historyData.guest.level < 20) {
						historyData.guest.ranking = "intermediate";
					} else if (historyData.guest.level < 40) {
						historyData.guest.ranking = "advanced";
					} else if (historyData.guest.level < 60) {
						historyData.guest.ranking = "professional";
					} else if (historyData.guest.level < 80) {
						historyData.guest.ranking = "world class";
					} else if (historyData.guest.level < 100) {
						historyData.guest.ranking = "superstar";
					} else if (historyData.guest.level == 100) {
						historyData.guest.ranking = "legend";
					}
					historyData.guest.winCount = int.Parse (player ["winCount"].ToString ());
					historyData.guest.loseCount = int.Parse (player ["loseCount"].ToString ());
					historyData.guest.gameCount = int.Parse (player ["gameCount"].ToString ());
					historyData.guest.coinCount = int.Parse (player ["coinCount"].ToString ());
					historyData.guest.gemCount = int.Parse (player ["gemCount"].ToString ());
					if (player.Contains ("record")) {
						historyData.guest.record = player ["record"].ToString ();
					}
					historyData.guest.roles = player ["roles"].ToString ();
					historyData.guest.log = player ["log"].ToString ();
					historyData.guest.id = long.Parse (player ["id"].ToString ());
					historyData.guest.refId = player ["refId"].ToString ();
					historyData.guest.name = player ["name"].ToString ();
					historyData.guest.role = guest ["role"].ToString ();
					historyData.guest.status = guest ["status"].ToString ();
					historyData.guest.score = double.Parse (guest ["score"].ToString ());
					historyData.guest.win = int.Parse (guest ["win"].ToString ());
				}
			} else if (d.Contains ("tournament")) {
				// Reached only when the record has no "pvp" key.
				IDictionary tournament = (IDictionary)d ["tournament"];
				if (tournament.Contains ("game")) {
					IDictionary game = (IDictionary)tournament ["game"];
					// Only tournament games read the optional name; pvp games never set it.
					if (game.Contains ("name")) {
						historyData.game.name = game ["name"].ToString ();
					}
					historyData.game.type = game ["type"].ToString ();
					historyData.game.status = game ["status"].ToString ();
					historyData.game.size = int.Parse (game ["size"].ToString ());
					historyData.game.current = int.Parse (game ["current"].ToString ());
					historyData.game.gemType = game ["gemType"].ToString ();
					historyData.game.gems = int.Parse (game ["gems"].ToString ());
					historyData.game.date = DateTime.Parse (game ["date"].ToString ());
					historyData.game.id = long.Parse (game ["id"].ToString ());
				}
				if (tournament.Contains ("guest")) {
					// Here "guest" is a list of participant dictionaries, not a single dictionary
					// as in pvp. Each entry becomes a fresh Player appended to guestList in list
					// order, and an empty list adds none.
					IList guests = (IList)tournament ["guest"];
					for (int i = 0; i < guests.Count; i++) {
						PLHistoryData.Player guest = new PLHistoryData.Player ();
						IDictionary g = (IDictionary)guests [i];
						IDictionary player = (IDictionary)g ["player"];
						guest.email = player ["email"].ToString ();
						guest.isFriend = (bool)player ["isFriend"];
						guest.bestScore = double.Parse (player ["bestScore"].ToString ());
						guest.averageScore = double.Parse (player ["averageScore"].ToString ());
						if (player.Contains ("level")) {
							guest.level = int.Parse (player ["level"].ToString ());
						}
						if (guest.level < 10) {
							guest.ranking = "beginner";
						} else if (guest.level < 20) {
							guest.ranking = "intermediate";
						} else if (guest.level < 40) {
							guest.ranking = "advanced";
						} else if (guest.level < 60) {
							guest.ranking = "professional";
						} else if (guest.level < 80) {
							guest.ranking = "world class";
						} else if (guest.level < 100) {
							guest.ranking = "superstar";
						} else if (guest.level == 100) {
							guest.ranking = "legend";
						}
						guest.winCount = int.Parse (player ["winCount"].ToString ());
						guest.loseCount = int.Parse (player ["loseCount"].ToString ());
						guest.gameCount = int.Parse (player ["gameCount"].ToString ());
						guest.coinCount = int.Parse (player ["coinCount"].ToString ());
						guest.gemCount = int.Parse (player ["gemCount"].ToString ());
						if (player.Contains ("record")) {
							guest.record = player ["record"].ToString ();
						}
						guest.roles = player ["roles"].ToString ();
						guest.log = player ["log"].ToString ();
						guest.id = long.Parse (player ["id"].ToString ());
						guest.refId = player ["refId"].ToString ();
						guest.name = player ["name"].ToString ();
						guest.role = g ["role"].ToString ();
						guest.status = g ["status"].ToString ();
						guest.score = double.Parse (g ["score"].ToString ());
						guest.win = int.Parse (g ["win"].ToString ());
						historyData.guestList.Add (guest);
					}
				}
				if (tournament.Contains ("me")) {
					// Me uses the same layout as a guest entry, but it is written into the
					// existing me object and additionally requires "pos".
					IDictionary me = (IDictionary)tournament ["me"];
					IDictionary player = (IDictionary)me ["player"];
					historyData.me.email = player ["email"].ToString ();
					historyData.me.isFriend = (bool)player ["isFriend"];
					historyData.me.bestScore = double.Parse (player ["bestScore"].ToString ());
					historyData.me.averageScore = double.Parse (player ["averageScore"].ToString ());
					if (player.Contains ("level")) {
						historyData.me.level = int.Parse (player ["level"].ToString ());
					}
					if (historyData.me.level < 10) {
						historyData.me.ranking = "beginner";
					} else if (historyData.me.level < 20) {
						historyData.me.ranking = "intermediate";
					} else if (historyData.me.level < 40) {
						historyData.me.ranking = "advanced";
					} else if (historyData.me.level < 60) {
						historyData.me.ranking = "professional";
					} else if (historyData.me.level < 80) {
						historyData.me.ranking = "world class";
					} else if (historyData.me.level < 100) {
						historyData.me.ranking = "superstar";
					} else if (historyData.me.level == 100) {
						historyData.me.ranking = "legend";
					}
					historyData.me.winCount = int.Parse (player ["winCount"].ToString ());
					historyData.me.loseCount = int.Parse (player ["loseCount"].ToString ());
					historyData.me.gameCount = int.Parse (player ["gameCount"].ToString ());
					historyData.me.coinCount = int.Parse (player ["coinCount"].ToString ());
					historyData.me.gemCount = int.Parse (player ["gemCount"].ToString ());
					if (player.Contains ("record")) {
						historyData.me.record = player ["record"].ToString ();
					}
					historyData.me.roles = player ["roles"].ToString ();
					historyData.me.log = player ["log"].ToString ();
					historyData.me.id = long.Parse (player ["id"].ToString ());
					historyData.me.refId = player ["refId"].ToString ();
					historyData.me.name = player ["name"].ToString ();
					historyData.me.role = me ["role"].ToString ();
					historyData.me.status = me ["status"].ToString ();
					historyData.me.score = double.Parse (me ["score"].ToString ());
					historyData.me.win = int.Parse (me ["win"].ToString ());
					// Position is read only for me; guest entries carry none.
					historyData.me.pos = int.Parse (me ["pos"].ToString ());
				}
			}
			// Returned even if no section was present, in which case it holds only what the
			// constructor set.
			return historyData;
		}

		/// <summary>
		/// Parses each element with ParseHistoryData and keeps input order. Every element must be a
		/// dictionary, and an empty list gives an empty result. One bad element throws, so the
		/// whole list is lost.
		/// </summary>
		public static List<PLHistoryData> ParseHistoryDataArray (IList inputGames)
		{
			List<PLHistoryData> games = new List<PLHistoryData> ();
			for (int i = 0; i < inputGames.Count; i++) {
				PLHistoryData game = PLHistoryDataHelper.ParseHistoryData ((IDictionary)inputGames [i]);
				games.Add (game);
			}
			return games;
		}
	}
}

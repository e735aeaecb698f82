/*
 * Holds one player's profile and builds it from MiniJSON data. A JSON string, a list of already
 * decoded objects, or the JSON saved in PlayerPrefs under "currentUser" all end in
 * CreatePlayerDataFromDict. That method copies each key that is present and leaves absent ones at
 * their defaults (0, false or null). Numbers are read by turning the decoded value into text and
 * parsing it, and the ranking text is derived from level after all keys are read.
 */
using MiniJSON;

namespace PLPlayerDataObject
{
	/// <summary>
	/// Plain field holder with no validation, so a profile built from partial JSON keeps zero,
	/// false or null in the missing fields.
	/// </summary>
	public class PLPlayerData
	{
		public int playedTime;
		public int remainingHours;
		public int remainingMinutes;
		public int remainingPlayedTime;
		public string email;

		// Main Menu
		public bool isFriend;
		public double bestScore;
		public double averageScore;
		public int pos;
		public int level;

		// KK Screen
		public int previousPos;

		// Sub Title
		public string ranking;

		// Left Panel
		public int winCount;
		public int loseCount;
		public int drawCount;
		public int gameCount;
		public int coinCount;
		public int gemCount;

		/* Inner Data */
		public string record;
		public string roles;
		public string log;
		public long id;
		public string refId;
		public string name;

		/* Country League Data */
		public string leagueName;
		public int leaguePos;


		//constructor
		public PLPlayerData ()
		{
			
		}

	}

	static class PLPlayerDataHelper
	{
		/// <summary>
		/// Keeps the input order. Every element must be a decoded JSON object (IDictionary);
		/// otherwise the cast throws InvalidCastException and no list is returned.
		/// </summary>
		public static System.Collections.Generic.List<PLPlayerData> ParsePlayerDataArray (System.Collections.IList inputPlayers)
		{
			var players = new System.Collections.Generic.List<PLPlayerData> ();

			for (int i = 0; i < inputPlayers.Count; i++) {
				var datum = (System.Collections.IDictionary)inputPlayers [i];
				players.Add (CreatePlayerDataFromDict (datum));
			}
			return players;
		}

		/// <summary>
		/// Returns null when nothing has been saved under "currentUser", so callers must check
		/// before using fields.
		/// </summary>
		public static PLPlayerData CurrentUser(){
			if (UnityEngine.PlayerPrefs.HasKey ("currentUser")) {
				string json = UnityEngine.PlayerPrefs.GetString ("currentUser");
				return ParsePlayerDataJSON (json);
			} else {
				return null;
			}
		}

		public static PLPlayerData ParsePlayerDataJSON (string j)
		{
			// The cast assumes the top-level JSON is an object; a top-level array or scalar makes
			// it throw.
			var dict = (System.Collections.IDictionary)Json.Deserialize (j);
			return CreatePlayerDataFromDict (dict);
		}

		/* Creates PLPlayerData object, populates the values and returns it */
		private static PLPlayerData CreatePlayerDataFromDict (System.Collections.IDictionary d)
		{
			var playerData = new PLPlayerData ();

			if (d.Contains ("remainingHours")) {
				// MiniJSON decodes whole numbers as long and fractions as double, so the value
				// goes through ToString and int.Parse. A value such as 3.5 throws FormatException,
				// and one beyond int range throws OverflowException.
				playerData.remainingHours = int.Parse (d ["remainingHours"].ToString ());
			}

			if (d.Contains ("remainingMinutes")) {
				playerData.remainingMinutes = int.Parse (d ["remainingMinutes"].ToString ());
			}

			if (d.Contains ("playedTime")) {
				playerData.playedTime = int.Parse (d ["playedTime"].ToString ());
			}

			if (d.Contains ("remainingPlayedTime")) {
				playerData.remainingPlayedTime = int.Parse (d ["remainingPlayedTime"].ToString ());
			}

			if (d.Contains ("email")) {
				playerData.email = d ["email"].ToString ();
			}

			if (d.Contains ("isFriend")) {
				// This is a direct cast, so the JSON value must be a real boolean; the string
				// "true" would throw InvalidCastException.
				playerData.isFriend = (bool)d ["isFriend"];
			}
			if (d.Contains ("bestScore")) {
				playerData.bestScore = double.Parse (d ["bestScore"].ToString ());
			}
			if (d.Contains ("averageScore")) {
				playerData.averageScore = double.Parse (d ["averageScore"].ToString ());
			}
			if (d.Contains ("pos")) {
				playerData.pos = int.Parse (d ["pos"].ToString ());
			}
			if (d.Contains ("previousPos")) {
				playerData.previousPos = int.Parse (d ["previousPos"].ToString ());
			}
			if (d.Contains ("level")) {
				playerData.level = int.Parse (d ["level"].ToString ());
			}

			if (d.Contains ("winCount")) {
				playerData.winCount = int.Parse (d ["winCount"].ToString ());
			}
			if (d.Contains ("loseCount")) {
				playerData.loseCount = int.Parse (d ["loseCount"].ToString ());
			}
			if (d.Contains ("drawCount")) {
				playerData.drawCount = int.Parse (d ["drawCount"].ToString ());
			}
			if (d.Contains ("gameCount")) {
				playerData.gameCount = int.Parse (d ["gameCount"].ToString ());
			}
			if (d.Contains ("coinCount")) {
				playerData.coinCount = int.Parse (d ["coinCount"].ToString ());
			}
			if (d.Contains ("gemCount")) {
				playerData.gemCount = int.Parse (d ["gemCount"].ToString ());
			}

			/* Populates player inner-object */
			if (d.Contains ("record")) {
				playerData.record = d ["record"].ToString ();
			}
			if (d.Contains ("roles")) {
				playerData.roles = d ["roles"].ToString ();
			}
			if (d.Contains ("log")) {
				playerData.log = d ["log"].ToString ();
			}
			if (d.Contains ("id")) {
				// id is a long, so ids beyond the int range still parse.
				playerData.id = long.Parse (d ["id"].ToString ());
			}
			if (d.Contains ("refId")) {
				playerData.refId = d ["refId"].ToString ();
			}
			if (d.Contains ("name")) {
				playerData.name = d ["name"].ToString ();
			}

			/* Popuate country league data */
			if(d.Contains ("league")) {
				playerData.leagueName = d["league"].ToString();
			}
			if (d.Contains ("pos")) {
				// leaguePos reads the same "pos" key as pos, so both always hold the same value.
				playerData.leaguePos = int.Parse (d ["pos"].ToString ());
			}

			/* Populates ranking */
			if (playerData.level < 10) {
				playerData.ranking = "beginner";
			} else if (playerData.level < 20) {
				playerData.ranking = "intermediate";
			} else if (playerData.level < 40) {
				playerData.ranking = "advanced";
			} else if (playerData.level < 60) {
				playerData.ranking = "professional";
			} else if (playerData.level < 80) {
				playerData.ranking = "world class";
			} else if (playerData.level < 100) {
				playerData.ranking = "superstar";
			} else if (playerData.level == 100) {
				playerData.ranking = "legend";
			}

			return playerData;
		}


	}
}

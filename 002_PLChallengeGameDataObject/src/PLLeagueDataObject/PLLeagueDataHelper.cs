/*
 * Builds a list of PLLeagueData from a list of dictionaries, one per element in input order,
 * copying the name and parsing the id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;

namespace PLLeagueDataObject
{
	static class PLLeagueDataHelper
	{
		public static List<PLLeagueData> ParseLeagueDataArray (IList inputLeagues)
		{
			List<PLLeagueData> leagues = new List<PLLeagueData> ();
			for (int i = 0; i < inputLeagues.Count; i++) {
				IDictionary league = (IDictionary)inputLeagues [i];
				PLLeagueData leagueData = new PLLeagueData ();
				leagueData.name = league ["name"].ToString ();
				// The id goes through text to long.Parse, so a missing key or a non-integer value
				// throws and no list is returned.
				leagueData.id = long.Parse (league ["id"].ToString ());
				leagues.Add (leagueData);
			}
			return leagues;
		}
	}
}

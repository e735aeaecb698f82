/*
 * Holds the name and numeric id of one league.
 */
using UnityEngine;

namespace PLLeagueDataObject
{
	public class PLLeagueData
	{
		public string name;
		public long id;
		public PLLeagueData ()
		{
		}
	}
}

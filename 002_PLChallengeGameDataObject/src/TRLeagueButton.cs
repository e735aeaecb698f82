/*
 * Shows the current league name as a white label and lays an empty button over the same rect. The
 * button swaps between the league table and the tournament table and hides the ranking filter.
 */
using UnityEngine;

public class TRLeagueButton : MonoBehaviour
{
	public GUISkin defaultGUISkin;
	bool isLeagueTable = false;
	GameObject trLeagueTable;
	GameObject trTable;
	
	PLManager plManager;
	
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		// Both objects are cached before the league table is deactivated, because tag lookup finds
		// only active objects.
		trLeagueTable = GameObject.FindGameObjectWithTag("TRLeagueTable");
		trLeagueTable.SetActive(false);
		trTable = GameObject.FindGameObjectWithTag("TRTable");
	}
	
	void Update ()
	{
	}
	
	void OnGUI ()
	{
		GUI.skin = defaultGUISkin;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(17);
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1000f, 115f, 400f, 70f),plManager.trLeagueName);
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
		// The label colour goes back to black after the league name is drawn.
		GUI.skin.label.normal.textColor = Color.black;
		if (GUI.Button(PLScreenFunctions.PLScreenHelper.PLRect(1000f, 115f, 400f, 70f),string.Empty))
		{
			trLeagueTable.SetActive(!isLeagueTable);
			trTable.SetActive(isLeagueTable);
			GameObject.FindGameObjectWithTag("TRCurrentRankingButton").GetComponent<TRCurrentRanking>().TRRankingFilterGO.SetActive(false);
			// isLeagueTable starts false, so the first click shows the league table and hides the
			// tournament table.
			isLeagueTable = !isLeagueTable;
		}
	}
}

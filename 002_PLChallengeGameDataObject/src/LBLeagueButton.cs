/*
 * Draws the current league name as a GUI label, with an invisible button over the same rect.
 * Clicking it toggles between the league list and the player table, and closes the period picker.
 * isLeagueTable tracks which of the two is shown. Start finds the league list by tag before hiding
 * it, since tag lookup returns only active objects.
 */
using UnityEngine;

public class LBLeagueButton : MonoBehaviour 
{
	public GUISkin defaultGUISkin;
	
	private bool isLeagueTable = false;
	private GameObject lbLeagueTable;
	private GameObject lbTable;
	private PLManager plManager;
	// Use this for initialization
	void Start () 
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		lbLeagueTable = GameObject.FindGameObjectWithTag("LBLeagueTable");			
		lbLeagueTable.SetActive(false);

		lbTable = GameObject.FindGameObjectWithTag("LBTable");
	}
	
	// Update is called once per frame
	void Update () 
	{
		     
	}
	
	void OnGUI()
	{
		GUI.skin = defaultGUISkin;	
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(17);
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(1000, 115, 400, 70), plManager.lbLeagueName);

		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
		GUI.skin.label.normal.textColor = Color.black;
		if(GUI.Button(PLScreenFunctions.PLScreenHelper.PLRect(1000, 115, 400, 70), ""))
		{			
			// A league row or LBCurrentType may have hidden the list since the last click.
			isLeagueTable = lbLeagueTable.activeSelf;
			lbLeagueTable.SetActive( !isLeagueTable );
			lbTable.SetActive( isLeagueTable );
			GameObject.FindGameObjectWithTag("LBCurrentType").GetComponent<LBCurrentType>().LBTypeFilterGO.SetActive(false);
			
			isLeagueTable = !isLeagueTable;
		}
	}
}

/*
 * Shows the current leaderboard period as a sprite, and switches between the player table and the
 * period picker when its collider is tapped. Start reads the period from the shared PLManager,
 * hides the picker and shows the table. Each tap flips isTypeFilter, swaps which of the two is
 * active and hides the league list. LBTypeButton resets isTypeFilter after a period is chosen, and
 * LBFilterButton ignores sort taps while the picker is active.
 */
using UnityEngine;

public class LBCurrentType : MonoBehaviour 
{
	public bool isTypeFilter;
	private GameObject LBDailyButtonGO;
	private GameObject LBWeeklyButtonGO;
	private GameObject LBMonthlyButtonGO;
	private GameObject LBAllTimeGO;
	
	private GameObject LBTableGO;
	public GameObject LBTypeFilterGO;
	
	public Sprite dailySprite;
	public Sprite weeklySprite;
	public Sprite monthlySprite;
	public Sprite allTimeSprite;
	
	private PLManager plManager;
	                     
	// Use this for initialization
	void Start() 
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		
		// The picker is found before it is hidden, because tag lookup returns only active objects.
		LBTypeFilterGO = GameObject.FindGameObjectWithTag("LBTypeFilter");	
		LBTypeFilterGO.SetActive(false);
		LBTableGO = GameObject.FindGameObjectWithTag("LBTable");
		EnableTypeButtons(false);

		// Load the type of the table
		string type = plManager.lbType;
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		// Any other period string keeps the sprite set in the scene.
		if( type == "DAILY")
		{
			renderer.sprite = dailySprite;
		}
		else if ( type == "WEEKLY")
		{
			renderer.sprite = weeklySprite;
		}
		else if ( type == "MONTHLY")
		{
			renderer.sprite = monthlySprite;
		}
		else if ( type == "LIFETIME")
		{
			renderer.sprite = allTimeSprite;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 tmp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
	        Vector2 touchPos = new Vector2(tmp.x, tmp.y);

			if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
			{
				EnableTypeButtons(!isTypeFilter);	
				// Tag lookup finds only active objects, so a league table already hidden is not found.
				GameObject lbLeagueTableGO = GameObject.FindGameObjectWithTag("LBLeagueTable");
				if(lbLeagueTableGO != null) lbLeagueTableGO.SetActive( false );
				isTypeFilter = (!isTypeFilter);
			}
			
		}
	}	
	
	public void EnableTypeButtons(bool enable)
	{
		LBTypeFilterGO.SetActive(enable);
		LBTableGO.SetActive(!enable);
	}
}

/*
 * Column sort button for the leaderboard. Tapping it asks PLManager to reload the leaderboard
 * ordered by this button's orderBy column. Each frame the sprite follows isDownFilter, so the
 * arrow shows whatever the last tap set. Taps are ignored while the period picker of LBCurrentType
 * is open. Before each tap is handled, every button tagged LBFilter is reset, so only the tapped
 * one appears dimmed.
 */
using UnityEngine;

public class LBFilterButton : MonoBehaviour 
{
	private PLManager plManager;
	public Sprite downFilter;
	public Sprite upFilter;
	public string orderBy;
	public LayerMask filterMask;

	public bool isDownFilter = true;
	
	// Use this for initialization
	void Start () 
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isDownFilter == true)
		{
			GetComponent<SpriteRenderer>().sprite = downFilter;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = upFilter;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
	        Vector3 tmp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
	        Vector2 touchPos = new Vector2(tmp.x, tmp.y);
			bool lbTypeFilter = GameObject.FindGameObjectWithTag("LBCurrentType").GetComponent<LBCurrentType>().LBTypeFilterGO.activeSelf;
			if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos) && lbTypeFilter == false)
			{
				ResetFilterSprites();
				
				// show the button as having been pressed
				GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
				
				bool lbAsc = plManager.lbAsc;
				
				// Tapping the column already in use flips direction. For example, if lbOrder
				// equals orderBy and lbAsc is true, the call passes false and the down arrow
				// shows; otherwise it passes true and the up arrow shows.
				if(plManager.lbOrder == orderBy)
				{
					if(lbAsc == true)
					{
						isDownFilter = true;
						plManager.RetrieveLeaderboard( plManager.lbLeague, plManager.lbType, orderBy, false );
					}
					else
					{
						isDownFilter = false;
						plManager.RetrieveLeaderboard( plManager.lbLeague, plManager.lbType, orderBy, true );
					}
				}
				else
				{
					// A newly chosen column always starts with ascending set to false and the down
					// arrow.
					isDownFilter = true;
					plManager.RetrieveLeaderboard( plManager.lbLeague, plManager.lbType, orderBy, false );
				}				
			}
		}	
	}
	
	void ResetFilterSprites()
	{
		GameObject[] filterButtons = GameObject.FindGameObjectsWithTag("LBFilter");
		for(int i=0; i<filterButtons.Length; i++)
		{
			SpriteRenderer sprRend = filterButtons[i].GetComponent<SpriteRenderer>();
			LBFilterButton filterButton = filterButtons[i].GetComponent<LBFilterButton>();
			filterButton.isDownFilter = true;
			sprRend.sprite = filterButton.downFilter;
			sprRend.color = new Color(1, 1, 1, 1);
		}
	}
}

/*
 * Acts as one sortable column header of the history table. Every frame it shows the down or up
 * sprite according to isDownFilter. On a press over its own collider it resets every
 * HSFilter-tagged header to the down sprite at full opacity, dims itself, and asks the manager to
 * re-query history games sorted by its column, flipping the direction when that column is already
 * the manager's current order.
 */
using UnityEngine;

//Manages the filter buttons in History Screen Tables
public class HSFilterButton : MonoBehaviour
{
	private PLManager plManager;
	
	public Sprite downFilter;
	public Sprite upFilter;
	
	public string orderBy;
	
	/// <summary>
	/// True pairs the down sprite with passing false to RetrieveHistoryGames; false pairs the up
	/// sprite with passing true.
	/// </summary>
	public bool isDownFilter = true;
	
	void Start()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update()
	{
		if (isDownFilter)
		{
			GetComponent<SpriteRenderer>().sprite = downFilter;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = upFilter;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 temp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 worldPoint = new Vector2(temp.x, temp.y);
			
			if(collider2D == Physics2D.OverlapPoint(worldPoint))
			{
				// The reset covers this object too, so it must run before this header sets its own
				// state and dimmed colour.
				this.ResetFilterSprites ();
				GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
				
				bool isAsc = plManager.hsAsc;
				
				// Same column: pass the opposite of the manager's hsAsc, e.g. hsAsc true gives
				// false and the down arrow; a different column always starts at false with the
				// down arrow.
				if (plManager.hsOrder == orderBy)
				{
					if (isAsc)
					{
						isDownFilter = true;
						plManager.RetrieveHistoryGames(orderBy, false);
					}
					else 
					{
						isDownFilter = false;
						plManager.RetrieveHistoryGames(orderBy, true);
					}
				}
				else
				{
					isDownFilter = true;
					plManager.RetrieveHistoryGames(orderBy, false);
				}
			}
		}
	}
	
	private void ResetFilterSprites ()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("HSFilter");
		
		for (int i=0; i < gos.Length; i++)
		{
			SpriteRenderer textureSR = gos[i].GetComponent<SpriteRenderer>();
			HSFilterButton filterButton = gos[i].GetComponent<HSFilterButton>();
			
			// Each HSFilter-tagged object must carry both a SpriteRenderer and an HSFilterButton,
			// or this loop throws.
			filterButton.isDownFilter = true;
			textureSR.sprite = filterButton.downFilter;
			
			textureSR.color = new Color(1, 1, 1, 1);
		}
	}
}

/*
 * Acts as one sortable column header of the incoming games table. Every frame it shows the down or
 * up sprite according to isDownFilter. On a press over its own collider it resets every
 * INFilter-tagged header to the down sprite at full opacity, dims itself, and asks the manager to
 * re-query incoming games sorted by its column, flipping the direction when that column is already
 * the manager's inOrder.
 */
using UnityEngine;

//Manages the Filter Buttons in Incoming Game Tables
public class INFilterButton : MonoBehaviour
{
	private PLManager plManager;
	
	public Sprite downFilter;
	public Sprite upFilter;
	
	public string orderBy;
	
	/// <summary>
	/// True pairs the down sprite with passing false to RetrieveIncomingGames; false pairs the up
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
				// The reset also covers this header, so it must run before this header's own state
				// and dimmed colour are set.
				this.ResetFilterSprites ();
				GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
				
				bool isAsc = plManager.inAsc;
				
				// Same column: pass the opposite of the manager's inAsc, e.g. inAsc false gives
				// true and the up arrow; a new column always starts at false with the down arrow.
				if (plManager.inOrder == orderBy)
				{
					if (isAsc)
					{
						isDownFilter = true;
						plManager.RetrieveIncomingGames(orderBy, false);
					}
					else 
					{
						isDownFilter = false;
						plManager.RetrieveIncomingGames(orderBy, true);
					}
				}
				else
				{
					isDownFilter = true;
					plManager.RetrieveIncomingGames(orderBy, false);
				}
			}
		}
	}
	
	private void ResetFilterSprites ()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("INFilter");
		
		for (int i=0; i < gos.Length; i++)
		{
			SpriteRenderer textureSR = gos[i].GetComponent<SpriteRenderer>();
			INFilterButton filterButton = gos[i].GetComponent<INFilterButton>();
			
			// Each INFilter-tagged object must carry both a SpriteRenderer and an INFilterButton,
			// or this loop throws.
			filterButton.isDownFilter = true;
			textureSR.sprite = filterButton.downFilter;
			
			textureSR.color = new Color(1, 1, 1, 1);
		}
	}
}

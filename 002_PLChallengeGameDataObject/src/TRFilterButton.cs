/*
 * Sort-column header for the tournament table. Each instance holds an orderBy key and reapplies
 * its down or up arrow sprite every frame from isDownFilter. A click ignored while the ranking
 * list is open resets every TRFilter-tagged header, dims this one to half alpha, and reloads the
 * games sorted by orderBy.
 */
using UnityEngine;

public class TRFilterButton : MonoBehaviour
{
	PLManager plManager;
	public Sprite downFilter;
	public Sprite upFilter;
	public string orderBy;
	public LayerMask filterMask;
	public bool isDownFilter = true;
	
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
		if (isDownFilter)
		{
			GetComponent<SpriteRenderer>().sprite = downFilter;
		} else
		{
			GetComponent<SpriteRenderer>().sprite = upFilter;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 mousePoint2D = new Vector2(mousePoint.x, mousePoint.y);
			
			bool rankingFilter = GameObject.FindGameObjectWithTag("TRCurrentRankingButton").GetComponent<TRCurrentRanking>().TRRankingFilterGO.activeSelf;
			
			if(collider2D == Physics2D.OverlapPoint(mousePoint2D) && !rankingFilter)
			{
				// The reset also covers this header, which is why it is dimmed after the reset.
				ResetFilterSprites();
				GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
				bool asc = plManager.trAsc;
				// A click on the column already in use flips the direction. For example, if trAsc
				// is true, the request is made with asc false and the down arrow shows. A
				// different column always starts with asc false.
				if (plManager.trOrder == orderBy)
				{
					if (asc) {
						isDownFilter = true;
						plManager.RetrieveTournamentGames(plManager.trLeague, plManager.trRanking, orderBy, false);
					} else {
						isDownFilter = false;
						plManager.RetrieveTournamentGames(plManager.trLeague, plManager.trRanking, orderBy, true);
					}
				} else
				{
					isDownFilter = true;
					plManager.RetrieveTournamentGames(plManager.trLeague, plManager.trRanking, orderBy, false);
				}
			}
		}
	}
	
	void ResetFilterSprites()
	{
		GameObject[] TRFilterGOList = GameObject.FindGameObjectsWithTag("TRFilter");
	
		for (int i = 0; i < TRFilterGOList.Length; i++)
		{
			SpriteRenderer filterSprite = TRFilterGOList[i].GetComponent<SpriteRenderer>();
			TRFilterButton filterButton = TRFilterGOList[i].GetComponent<TRFilterButton>();
			// Every header goes back to a full-opacity down arrow.
			filterButton.isDownFilter = true;
			filterSprite.sprite = filterButton.downFilter;
			filterSprite.color = new Color(1f, 1f, 1f, 1f);
		}
	}
}

/*
 * Picks the "beginner" ranking. It reloads tournament games with the current league, order and
 * direction, and saves the choice under "tournamentRanking", which TRCurrentRanking reads in
 * Awake. It then closes the ranking list and shows the beginner sprite on the current-ranking
 * button.
 */
using UnityEngine;

public class TRBeginnerButton : MonoBehaviour
{
	PLManager plManager;
	public LayerMask rankingMask;
	
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 mousePoint2D = new Vector2(mousePoint.x, mousePoint.y);
			
			if(collider2D == Physics2D.OverlapPoint(mousePoint2D))
			{
				plManager.RetrieveTournamentGames(plManager.trLeague, "beginner", plManager.trOrder, plManager.trAsc);
				PlayerPrefs.SetString("tournamentRanking", "beginner");
				GameObject TRCurrentRankingButton = GameObject.FindGameObjectWithTag("TRCurrentRankingButton");
				// Clearing the flag keeps the dropdown's open/closed toggle in step with the list,
				// which is now hidden.
				TRCurrentRankingButton.GetComponent<TRCurrentRanking>().isRankingFilter = false;
				TRCurrentRankingButton.GetComponent<TRCurrentRanking>().EnableRankingButtons(false);
				TRCurrentRankingButton.GetComponent<SpriteRenderer>().sprite = TRCurrentRankingButton.GetComponent<TRCurrentRanking>().beginnerSprite;
			}
		}
	}
}

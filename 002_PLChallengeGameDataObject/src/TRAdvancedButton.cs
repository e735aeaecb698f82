/*
 * Picks the "advanced" ranking. It reloads tournament games with the current league, order and
 * direction, and saves the choice under "tournamentRanking" so TRCurrentRanking can restore the
 * sprite in Awake. It then closes the ranking list and shows the advanced sprite.
 */
using UnityEngine;

public class TRAdvancedButton : MonoBehaviour
{
	PLManager plManager;
	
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
				plManager.RetrieveTournamentGames(plManager.trLeague, "advanced", plManager.trOrder, plManager.trAsc);
				PlayerPrefs.SetString("tournamentRanking", "advanced");
				GameObject TRCurrentRankingButton = GameObject.FindGameObjectWithTag("TRCurrentRankingButton");
				// Resetting the flag makes the next tap on the current-ranking button open the
				// list again, not close it.
				TRCurrentRankingButton.GetComponent<TRCurrentRanking>().isRankingFilter = false;
				TRCurrentRankingButton.GetComponent<TRCurrentRanking>().EnableRankingButtons(false);
				TRCurrentRankingButton.GetComponent<SpriteRenderer>().sprite = TRCurrentRankingButton.GetComponent<TRCurrentRanking>().advancedSprite;
			}
		}
	}
}

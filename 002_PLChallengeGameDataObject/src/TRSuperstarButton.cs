/*
 * Applies the superstar tier filter to the tournament standings when its 2D collider is clicked or
 * tapped. It reloads games through PLManager with the tier "superstar" and the current league,
 * order and direction, and stores the tier in PlayerPrefs under tournamentRanking. It then closes
 * the tier menu on the object tagged TRCurrentRankingButton and gives that object its superstar
 * sprite.
 */
using UnityEngine;
public class TRSuperstarButton : MonoBehaviour
{
    PLManager plManager;
    void Start()
    {
        plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
    }
    void Update()
    {
        //macbook and android support
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 wp = plManager.plCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2 (wp.x, wp.y);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPos)) {
                plManager.RetrieveTournamentGames ( plManager.trLeague, "superstar", plManager.trOrder, plManager.trAsc );
                PlayerPrefs.SetString ("tournamentRanking", "superstar");
                GameObject tournamentRanking = GameObject.FindGameObjectWithTag("TRCurrentRankingButton");
                tournamentRanking.GetComponent<TRCurrentRanking>().isRankingFilter = false;
                tournamentRanking.GetComponent<TRCurrentRanking>().EnableRankingButtons(false);
                tournamentRanking.GetComponent<SpriteRenderer>().sprite = tournamentRanking.GetComponent<TRCurrentRanking>().superstarSprite;
            }
        }
    }
}

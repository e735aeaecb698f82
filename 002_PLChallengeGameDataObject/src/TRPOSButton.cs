/*
 * Toggles position sorting of the tournament standings when its collider is clicked. It reads the
 * current order and direction from PLManager, dims itself to half alpha, swaps its own sprite
 * between the up and down arrows, and requests a reload with ORDER_BY_POS.
 */
using UnityEngine;
public class TRPOSButton : MonoBehaviour
{
    PLManager plManager;
    public Sprite downPOSFilter;
    public Sprite upPOSFilter;
    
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
                GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.5f);
                bool trAsc = plManager.trAsc;
                // When the list is already sorted by position, the direction flips: ascending
                // reloads descending and shows the down sprite, and descending reloads ascending
                // and shows the up sprite.
                if ( plManager.trOrder == "ORDER_BY_POS" ) {
                    if(trAsc) {
                        GetComponent<SpriteRenderer>().sprite = downPOSFilter;
                        plManager.RetrieveTournamentGames ( plManager.trLeague, plManager.trRanking, "ORDER_BY_POS", false );
                    }
                    else {
                        GetComponent<SpriteRenderer>().sprite = upPOSFilter;
                        plManager.RetrieveTournamentGames ( plManager.trLeague, plManager.trRanking, "ORDER_BY_POS", true );
                    }
                }
                else {
                    // When another order is active, the down sprite is shown and a descending
                    // reload is requested, whatever the current direction.
                    GetComponent<SpriteRenderer>().sprite = downPOSFilter;
                    plManager.RetrieveTournamentGames ( plManager.trLeague, plManager.trRanking, "ORDER_BY_POS", false );
                }
            }
        }
    }
    void ResetFilterSprites() {
    }
}

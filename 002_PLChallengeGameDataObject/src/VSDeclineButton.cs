/*
 * Rejects the PVP game shown on the versus screen when its collider is clicked, passing that
 * game's id to PLManager.RejectPVPGame.
 */
using UnityEngine;

public class VSDeclineButton : MonoBehaviour
{
    PLManager plManager;
    // Use this for initialization
    void Start()
    {
        plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
    }

    // Update is called once per frame
    void Update()
    {
        //macbook and android support
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 wp = plManager.plCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                GameObject vsScreen = GameObject.FindGameObjectWithTag("VSScreen");
                // The id is read at click time from the nested game record held in VSScreen.game.
                long gameid = vsScreen.GetComponent<VSScreen>().game.game.id;
                plManager.RejectPVPGame(gameid);
            }
        }
    }
}

/*
 * Returns from the versus screen to the screen it came from when its collider is clicked. The
 * gameType on the VSScreen object selects the screen name that is passed to PLManager.ShowScreen.
 * Both history types lead to the history screen. Any type not listed here leaves the versus screen
 * in place.
 */
using UnityEngine;

public class VSBackButton : MonoBehaviour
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
                // The VSScreen object is looked up by tag at the moment of the click, so it must
                // be present then.
                string type = GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().gameType;
                if (type == "Tournament")
                {
                    plManager.ShowScreen("Tournament Screen");
                }
                else if (type == "Incoming")
                {
                    plManager.ShowScreen("Incoming Screen");
                }
                else if (type == "HistoryPVP" || type == "HistoryGroupChallenge")
                {
                    // PVP history and group challenge history share the same return screen.
                    plManager.ShowScreen("History Screen");
                }
                else if (type == "Leaderboard")
                {
                    plManager.ShowScreen("Leaderboard Screen");
                }
                else if (type == "Friends")
                {
                    plManager.ShowScreen("Friends Screen");
                }
                else if (type == "SearchFriends")
                {
                    plManager.ShowScreen("Search Friends Screen");
                }
                else if (type == "GroupChallengePlayer")
                {
                    // A group challenge player returns to the second group challenge screen.
                    plManager.ShowScreen("Group Challenge Screen 2");
                }
            }
        }
    }
}

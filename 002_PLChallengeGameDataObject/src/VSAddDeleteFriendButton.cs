/*
 * Adds or removes the versus screen's current opponent as a friend when the button's collider is
 * clicked. The opponent id and friend flag are read from the VSScreen component, which Start finds
 * once by tag. The add or delete request is then sent through PLManager.
 */
using UnityEngine;

public class VSAddDeleteFriendButton : MonoBehaviour
{
	PLManager plManager;
    VSScreen vsScreen;

	// Use this for initialization
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
        // Both lookups run once in Start, so the PLManager and VSScreen objects must already exist
        // at that point.
        vsScreen = GameObject.FindGameObjectWithTag ("VSScreen").GetComponent<VSScreen>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//macbook and android support
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 wp = plManager.plCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2 (wp.x, wp.y);
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                // If the opponent is the current user, an error screen is shown and no friend
                // request is sent.
                if (vsScreen.currentOpponentID == plManager.CurrentUser().id)
                {
                    plManager.DisplayErrorScreen("You can not add yourself as a friend", true);
                }
                else {
                    // The friend flag picks the action: a non-friend is added, and a friend is
                    // deleted.
                    if ( !vsScreen.currentOpponentIsFriend )
                    {
                        plManager.AddFriend(vsScreen.currentOpponentID);
                    }
                    else {
                        plManager.DeleteFriend(vsScreen.currentOpponentID);
                    }
                }
			}
		}
	}
}

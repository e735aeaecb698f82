/*
 * Opens the friend search screen through PLManager when its collider is clicked, passing the
 * string "Tournament Screen".
 */
using UnityEngine;

public class TRSearchFriendButton : MonoBehaviour
{
	PLManager plManager;
	// Use this for initialization
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//macbook and android support
		if (Input.GetMouseButtonDown(0))
		{
			// The mouse position is converted to world space through the PLManager camera so that
			// it can be tested against the 2D collider.
			Vector3 wp = plManager.plCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2 (wp.x, wp.y);
			if (GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPos)) {
				plManager.ShowSearchFriendScreen("Tournament Screen");
			}
		}
	}
}

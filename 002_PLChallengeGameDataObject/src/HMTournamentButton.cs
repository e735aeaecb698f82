/*
 * On each left mouse press, maps the pointer through the manager's camera to a world point and
 * checks whether the 2D collider found there is this object's own; if so it opens the tournament screen.
 */
using UnityEngine;

//Manages the Tournament Button
public class HMTournamentButton : MonoBehaviour {
	
	private PLManager plManager;
	
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 temp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 worldPoint = new Vector2(temp.x, temp.y);
			
			if(collider2D == Physics2D.OverlapPoint(worldPoint))
			{
				plManager.ShowScreen("Tournament Screen");
			}
		}
	}
}

/*
 * On each left mouse press, maps the pointer through the manager's camera to a world point and,
 * when the 2D collider found there is this object's own, asks the manager to show the home screen.
 */
using UnityEngine;

//Manages the Home Button
public class HomeButton : MonoBehaviour {
	
	private PLManager plManager;

	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 worldPoint = new Vector2(touchPoint.x, touchPoint.y);
			
			if(collider2D == Physics2D.OverlapPoint(worldPoint))
			{
				plManager.ShowScreen("Home Screen");
			}
		}
	}
}

/*
 * Logs the player out when a left click or tap lands on this object's 2D collider, tested as a
 * world point through plManager's camera.
 */
using UnityEngine;

public class STLogoutButton : MonoBehaviour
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
			
			if(collider2D == Physics2D.OverlapPoint (mousePoint2D))
			{
				plManager.Logout();
			}
		}
	}
}

/*
 * Returns to the "Login Screen" when a click lands on this object's 2D collider, with the mouse
 * position converted to world space through plManager's camera.
 */
using UnityEngine;

public class SUBackButton1 : MonoBehaviour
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
				plManager.ShowScreen("Login Screen");
			}
		}
	}
}

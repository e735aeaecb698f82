/*
 * Returns to the Home Screen when a tap, converted through the manager's camera into world space,
 * lands on this object's 2D collider.
 */
using UnityEngine;

public class WLCloseButton : MonoBehaviour {
	
	PLManager plManager;
	
	// Use this for initialization
	void Start () {
		plManager= GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0)) {
			
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPosition = new Vector2(touchPoint.x,touchPoint.y);
			
			if(collider2D == Physics2D.OverlapPoint(touchPosition))
			{
				plManager.ShowScreen("Home Screen");
			}
		}
	
	}
	

}

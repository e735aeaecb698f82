/*
 * When a mouse press or first touch hits this object's 2D collider, tells the PLManager to open
 * the main menu. The press is mapped to world space through the PLManager's camera.
 */
using UnityEngine;

public class BraneVioButton : MonoBehaviour {

	private PLManager plManager;

	// Use this for initialization
	void Start () {
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint (Input.mousePosition);
			Vector2 touchPoint2D = new Vector2 (touchPoint.x, touchPoint.y);
			
			if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPoint2D)) {
				plManager.StartMainMenu ();
			}
		}
	}
}

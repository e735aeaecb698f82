/*
 * A press or first touch whose world point, taken through the PLManager's camera, lands on this
 * object's 2D collider calls StartMainMenu.
 */
using UnityEngine;

public class BraneVioButton3D : MonoBehaviour {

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

/*
 * On a mouse press or first touch over this object's 2D collider, asks the PLManager to start a
 * single game. The press is mapped to world space with the PLManager's camera.
 */
using UnityEngine;

public class PRStartButton : MonoBehaviour {

	PLManager plManager;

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
				plManager.StartSingleGame();
			}
		}
	}
}

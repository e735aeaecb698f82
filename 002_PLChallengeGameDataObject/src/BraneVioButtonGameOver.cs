/*
 * Reacts to a press on its 2D collider by opening the branevio in the GAME_OVER state. When
 * the manager is already in GAME_OVER, the press returns to the main menu instead. Unlike the
 * other buttons, it maps the press through Camera.main.
 */
using UnityEngine;

public class BraneVioButtonGameOver : MonoBehaviour {
	
	private PLManager plManager;
	
	// Use this for initialization
	void Start () {
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 touchPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Vector2 touchPoint2D = new Vector2 (touchPoint.x, touchPoint.y);
			
			if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPoint2D)) {
				if (plManager.plGameState == PLManager.PLGameState.GAME_OVER) {
					plManager.StartMainMenu ();
				} else {
					plManager.OpenBraneVio (PLManager.PLGameState.GAME_OVER);
				}
			}
		}
	}
}

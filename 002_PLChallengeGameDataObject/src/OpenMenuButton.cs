/*
 * Opens the menu on a left-button press that lands on this object: the press is mapped into world
 * space through the manager's camera, and a hit sets the openMenu trigger on this object's
 * animator and on the menu's.
 */
using UnityEngine;

public class OpenMenuButton : MonoBehaviour {

	Animator animator;
	Animator menuAnimator;
	
	PLManager plManager;

	void Start () {
		// Needs an object tagged PLManager carrying a PLManager component; its menuGO must have an
		// Animator.
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		animator = GetComponent<Animator>();
		menuAnimator = plManager.menuGO.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 worldPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 point = new Vector2(worldPoint.x, worldPoint.y);
			// Layer mask 1 tests layer 0 only, and only colliders with depth from -2 to 2; the
			// menu opens only when the collider found there is this object's own.
			if (collider2D == Physics2D.OverlapPoint(point, 1, -2f, 2f)) {
				Debug.Log ("Open menu button touched");
				animator.SetTrigger("openMenu");
				menuAnimator.SetTrigger("openMenu");
			}
		}
	}

}

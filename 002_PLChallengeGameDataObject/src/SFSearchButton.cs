/*
 * On a press or first touch over this object's 2D collider, reads the current text of the field
 * tagged SFSearchTextField, which must carry a PLUITextField. It hands that text unchanged, even
 * when empty, to the PLManager's SearchFriends.
 */
using UnityEngine;

public class SFSearchButton : MonoBehaviour {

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
				GameObject searchTextLabel = GameObject.FindGameObjectWithTag("SFSearchTextField");
				string searchText = searchTextLabel.GetComponent<PLUITextField>().text;
				
				plManager.SearchFriends(searchText);
			}
		}
	}
}

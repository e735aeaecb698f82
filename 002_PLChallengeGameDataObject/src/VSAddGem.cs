/*
 * Raises the versus screen's gem bid by PLManager.gemIncrement each time its collider is clicked,
 * without going past gemMaximum.
 */
using UnityEngine;

public class VSAddGem : MonoBehaviour
{
	PLManager plManager;
	// Use this for initialization
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//macbook and android support
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 wp = plManager.plCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPos = new Vector2 (wp.x, wp.y);
			if (GetComponent<Collider2D>() == Physics2D.OverlapPoint (touchPos)) {
				int currentBid = GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid;
				// A step that would reach or pass the maximum sets the bid to the maximum. For
				// example, a bid of 90 with an increment of 20 and a maximum of 100 gives 100.
				if(currentBid + plManager.gemIncrement >= plManager.gemMaximum){
					GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid = plManager.gemMaximum;//We limit the gems to the maximum
				}else{
					GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid += plManager.gemIncrement;//We add the gems
				}
			}
		}
	}
}

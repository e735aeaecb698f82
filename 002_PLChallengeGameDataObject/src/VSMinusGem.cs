/*
 * Lowers the public bid on the object tagged VSScreen when a left mouse press lands on this
 * object's 2D collider. The press is converted to world space through plManager.plCamera and then
 * tested with Physics2D.OverlapPoint.
 */
using UnityEngine;

public class VSMinusGem : MonoBehaviour
{
    private PLManager plManager;
    
	// Use this for initialization
	void Start ()
    {
        plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
    // Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 screenPosition = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
            Vector2 worldPosition = new Vector2(screenPosition.x, screenPosition.y);
            
            if(collider2D == Physics2D.OverlapPoint(worldPosition))
            {
                int currentBid = GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid;
                // Subtracts gemIncrement but clamps at gemMinimum. With increment 5 and minimum
                // 10, a bid of 20 becomes 15, and a bid of 15 or 12 becomes 10.
                if (((currentBid - plManager.gemIncrement) <= plManager.gemMinimum))
                {
                    GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid = plManager.gemMinimum;
                }
                else
                {
                    GameObject.FindGameObjectWithTag("VSScreen").GetComponent<VSScreen>().bid -= plManager.gemIncrement;
                }
            }
        }
    }
}

/*
 * Opens the first sign-up screen via PLManager.ShowScreen when a click or tap lands on this
 * object's 2D collider. The pointer is converted to world space to test the hit.
 */
using UnityEngine;

public class LGSignUpButton : MonoBehaviour 
{	
	private PLManager plManager;
	// Use this for initialization
	void Start()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 tmp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
	        Vector2 touchPos = new Vector2(tmp.x, tmp.y);
			
			if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
			{			
				plManager.ShowScreen("Sign Up Screen 1" );
			}
			
		}	
	}
}

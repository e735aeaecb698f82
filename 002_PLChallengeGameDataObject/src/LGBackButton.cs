/*
 * Returns to the main menu through PLManager.StartMainMenu when a click or tap hits this object's
 * 2D collider. The hit is tested in world space via PLManager's camera.
 */
using UnityEngine;

public class LGBackButton : MonoBehaviour 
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
				plManager.StartMainMenu();
			}
			
		}	
	}
}

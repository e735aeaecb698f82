/*
 * Opens the settings screen through PLManager.ShowScreen when a click or tap lands on this
 * object's 2D collider. The pointer is mapped to world space with PLManager's camera.
 */
using UnityEngine;

public class MNSettingsButton : MonoBehaviour 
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
				plManager.ShowScreen( "Settings Screen" );
			}	
		}
	}
}

/*
 * One button of the period picker. Tapping it reloads the leaderboard for its type, keeping
 * PLManager's league, column and direction. It then closes the picker through LBCurrentType, which
 * shows the table again, and sets that object's sprite to match the chosen period.
 */
using UnityEngine;

public class LBTypeButton : MonoBehaviour 
{
	private PLManager plManager;
	public string type;
	public LayerMask typeMask;
	
	// Use this for initialization
	void Start () 
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
	        Vector3 tmp = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
	        Vector2 touchPos = new Vector2(tmp.x, tmp.y);

			if(GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
			{
				plManager.RetrieveLeaderboard( plManager.lbLeague, type, plManager.lbOrder, plManager.lbAsc );

				GameObject lbTypeFilterGO = GameObject.FindGameObjectWithTag("LBCurrentType");
				// isTypeFilter is reset so that the next tap on LBCurrentType opens the picker
				// instead of closing it.
				lbTypeFilterGO.GetComponent<LBCurrentType>().isTypeFilter = false;
				lbTypeFilterGO.GetComponent<LBCurrentType>().EnableTypeButtons(false);
				
				// Type strings other than the four listed leave the sprite unchanged.
				if( type == "DAILY") 
				{
					lbTypeFilterGO.GetComponent<SpriteRenderer>().sprite = lbTypeFilterGO.GetComponent<LBCurrentType>().dailySprite;
				}
				else if (type == "WEEKLY") 
				{
					lbTypeFilterGO.GetComponent<SpriteRenderer>().sprite = lbTypeFilterGO.GetComponent<LBCurrentType>().weeklySprite;
				}
				else if (type == "MONTHLY") 
				{
					lbTypeFilterGO.GetComponent<SpriteRenderer>().sprite = lbTypeFilterGO.GetComponent<LBCurrentType>().monthlySprite;
				}
				else if (type == "LIFETIME") 
				{
					lbTypeFilterGO.GetComponent<SpriteRenderer>().sprite = lbTypeFilterGO.GetComponent<LBCurrentType>().allTimeSprite;
				}
			}
		}	
	}
}

/*
 * Flips isRememberMe and shows the matching on or off sprite each time a mouse press or first
 * touch lands on this object's 2D collider. The PLManager's camera is used to find the world
 * point.
 */
using UnityEngine;
using PLScreenFunctions;

public class RememberMeCheckbox : MonoBehaviour {

	public bool isRememberMe = false;
	
	public Sprite offCheckboxSprite;
	public Sprite onCheckboxSprite;

	private SpriteRenderer spriteRenderer;
	private PLManager plManager;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown (0)) {
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPoint2D = new Vector2 (touchPoint.x, touchPoint.y);
			
			// OverlapPoint returns a single collider, so if another collider covers the same point
			// this box may not toggle.
			if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPoint2D)) {
				
				if (isRememberMe) {
					isRememberMe = false;
					spriteRenderer.sprite = offCheckboxSprite;
				} else {
					isRememberMe = true;
					spriteRenderer.sprite = onCheckboxSprite;
				}

			}
		}
	}

	
}

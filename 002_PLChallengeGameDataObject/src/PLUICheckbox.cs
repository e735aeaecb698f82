/*
 * Toggles isSelected and swaps between the off and on sprites whenever a mouse press or first
 * touch lands on this object's 2D collider. The screen point is converted to world space with the
 * PLManager's camera.
 */
using UnityEngine;
using PLScreenFunctions;

public class PLUICheckbox : MonoBehaviour {

	public bool isSelected = false;
	
	public Sprite offCheckboxSprite;
	public Sprite onCheckboxSprite;

	private SpriteRenderer spriteRenderer;
	private PLManager plManager;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		// Needs an object tagged PLManager carrying that component in the scene when Start runs.
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown (0)) {
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPoint2D = new Vector2 (touchPoint.x, touchPoint.y);
			
			if (GetComponent<Collider2D> () == Physics2D.OverlapPoint (touchPoint2D)) {
				
				if (isSelected) {
					isSelected = false;
					spriteRenderer.sprite = offCheckboxSprite;
				} else {
					isSelected = true;
					spriteRenderer.sprite = onCheckboxSprite;
				}

			}
		}
	}

	
}

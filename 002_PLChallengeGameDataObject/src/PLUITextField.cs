/*
 * Draws an immediate-mode text field over this object's sprite, with a placeholder label shown
 * while the field is empty and unfocused. Other scripts read its text, such as the friend search
 * button. The screen rect is fixed in Awake from the sprite's pixel size and world position, so it
 * ignores later moves.
 */
using UnityEngine;
using PLScreenFunctions;

public class PLUITextField : MonoBehaviour {

	public string text = string.Empty;
	public string defaultText = "Enter E-mail";
	private string textLabelText;
	
	public GUISkin defaultGUISkin;
	private Rect textFieldRect;
	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		textFieldRect = PLRectFromRect (spriteRenderer.sprite.rect);		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
		GUI.skin = defaultGUISkin;
		GUI.skin.textField.contentOffset = new Vector2 (5.0f / PLScreenHelper.XScale(), 0.0f * PLScreenHelper.YScale());
		GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
		GUI.skin.textField.fontSize = PLScreenHelper.FontSize(14);
		
		GUI.SetNextControlName("textField");
		text = GUI.TextField(textFieldRect, text);

		GUI.skin.label.contentOffset = new Vector2 (10.0f / PLScreenHelper.XScale(), 0.0f * PLScreenHelper.YScale());
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = PLScreenHelper.FontSize(14);
		
		GUI.Label(textFieldRect, textLabelText);
		
		/* On GUI Repaint */
		if (Event.current.type == EventType.repaint)
		{
			if (GUI.GetNameOfFocusedControl() == "textField")
			{
				textLabelText = string.Empty;
			}
			else if (text == string.Empty)
			{
				textLabelText = defaultText;
			}
		}

		GUI.skin.label.contentOffset = new Vector2 (0.0f, 0.0f);
	}

	private Rect PLRectFromRect (Rect rect)
	{
		// One world unit counts as 100 design pixels, with world origin at the design centre (960,
		// 540) and y flipped. Example: a 400×80 sprite at world (0, 0) on a 1920×1080 screen gives
		// x = 960 − 200 = 760 and y = 540 − 40 = 500, its top-left corner.
		float x = (transform.position.x * 100.0f + 960.0f - rect.width / 2.0f) * PLScreenHelper.XScale ();
		float y = (540.0f - transform.position.y * 100.0f - rect.height / 2.0f) * PLScreenHelper.YScale () + PLScreenHelper.YOffset ();
		float width = rect.width * PLScreenHelper.XScale ();
		float height = rect.height * PLScreenHelper.YScale ();

		Rect ret = new Rect (x, y, width, height);
		return ret;
	}
}

/*
 * Draws an immediate-mode masked field over this object's sprite and overlays a placeholder label
 * while the field is empty and unfocused. Awake turns the sprite's pixel size and world position
 * into a screen rect once, so later moves or resolution changes do not move the field. Each OnGUI
 * sets styles on the shared skin, draws the field, then draws the label on top.
 */
using UnityEngine;
using PLScreenFunctions;

public class PLUIPasswordField : MonoBehaviour {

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
		text = GUI.PasswordField(textFieldRect, text, '*');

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

		// Reset because the label style belongs to the shared skin, and other GUI code would
		// otherwise inherit the offset.
		GUI.skin.label.contentOffset = new Vector2 (0.0f, 0.0f);
	}

	private Rect PLRectFromRect (Rect rect)
	{
		float x = (transform.position.x * 100.0f + 960.0f - rect.width / 2.0f) * PLScreenHelper.XScale ();
		float y = (540.0f - transform.position.y * 100.0f - rect.height / 2.0f) * PLScreenHelper.YScale () + PLScreenHelper.YOffset ();
		float width = rect.width * PLScreenHelper.XScale ();
		float height = rect.height * PLScreenHelper.YScale ();

		Rect ret = new Rect (x, y, width, height);
		return ret;
	}
}

/*
 * Draws a masked password field each GUI pass, placed on a 1080×1920 portrait layout scaled to the
 * screen.
 */
using UnityEngine;

public class PasswordTextField : MonoBehaviour {

	public string password = string.Empty;
	
	public GUISkin defaultGUISkin;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {
		GUI.skin = defaultGUISkin;
		password = GUI.PasswordField(PLRect (577, 419, 1030, 150), password, '*');
	}

	private Rect PLRect (float left, float top, float width, float height)
	{
		left = left / 1080.0f * Screen.width;
		top = top / 1920.0f * Screen.height;
		// Sizes get an extra ×1.08 that positions do not: at 1080×1920 the field is (577, 419,
		// 1112.4, 162).
		width = width / 1080.0f * Screen.width * 1.08f;
		height = height / 1920.0f * Screen.height * 1.08f;
		
		return new Rect (left, top, width, height);
	}
}

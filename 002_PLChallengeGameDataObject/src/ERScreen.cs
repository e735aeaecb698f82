/*
 * The error screen (tagged ERScreen): PLManager sets the error text before it shows the screen,
 * and OnGUI draws it; ERCloseButton closes it.
 */
using UnityEngine;
using PLScreenFunctions;

public class ERScreen : MonoBehaviour
{
	public string error;

	public GUISkin defaultGUISkin;

	void OnGUI ()
	{
		GUI.skin = defaultGUISkin;
		GUI.skin.label.fontSize = PLScreenHelper.FontSize(14);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(0, Screen.height / 3, Screen.width, Screen.height / 3), error);
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
	}
}

using UnityEngine;

public class SUScreen2 : MonoBehaviour
{
	public GUISkin defaultGUISkin;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	void OnGUI ()
	{
		GUI.skin = defaultGUISkin;
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(645f, 710f, 500f, 100f),"Yes, I agree");
	}
}

/*
 * Restores normal time on start, stops this component's coroutines, switches on the shared
 * manager's menu button, menu and advert objects, and on every GUI pass draws the manager's
 * version number at the top of the screen.
 */
using UnityEngine;
using PLScreenFunctions;

//Manages the Home Screen
public class HMScreen : MonoBehaviour {

	private PLManager plManager;
	
	public GUISkin defaultGUISkin;
	
	public int x;
	
	public int y;

	void Start ()
	{
		Time.timeScale = 1f;

		this.StopAllCoroutines ();

		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
		
		plManager.openMenuButtonGO.SetActive (true);
		plManager.menuGO.SetActive (true);
		plManager.advertGO.SetActive (true);
	}
	
	void OnEnable ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnGUI ()
	{	
		GUI.skin = defaultGUISkin;
 
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize (18);
	
		// The version is prefixed with "v", so a plVersion of 1.2 reads "v1.2".
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRect (1570, 10, 500, 150), "v" + plManager.plVersion);
	
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.black;
	}
}

/*
 * Sets up the login screen for regular or VIP login. Every frame it hides the menu and its open
 * button and shows the advert. It also picks the banner sprite and sign-up visibility from
 * PLManager.plGameState, and VIP login hides sign-up. OnGUI draws the field captions.
 */
using UnityEngine;

public class LGScreen : MonoBehaviour 
{
	private PLManager plManager;
	
	public Sprite userLoginSprite;
	public Sprite vipLoginSprite;

	public GUISkin defaultGUISkin;
	private GameObject signUpButton;
	private GameObject banner;
	
	public LGScreen()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		signUpButton = GameObject.FindGameObjectWithTag("LGSignUpButton");
		banner = GameObject.FindGameObjectWithTag("LGBanner");
	}
	
	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// These are reapplied every frame, so while this component is enabled they override any
		// change made elsewhere.
		plManager.openMenuButtonGO.SetActive(false);
		plManager.menuGO.SetActive(false);
		plManager.advertGO.SetActive(true);
		
		if(plManager.plGameState == PLManager.PLGameState.VIP_LOGIN)
		{
			// Other game states leave the banner and button as they were last set.
			signUpButton.SetActive(false);
			banner.GetComponent<SpriteRenderer>().sprite = vipLoginSprite;	
		}
		else if (plManager.plGameState == PLManager.PLGameState.USER_LOGIN)
		{
			signUpButton.SetActive(true);
			banner.GetComponent<SpriteRenderer>().sprite = userLoginSprite;	
		}
	}
	
	void OnGUI()
	{
		GUI.skin = defaultGUISkin;
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
		GUI.skin.label.normal.textColor = Color.black;
		
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(310, 256, 500, 100), "Nickname:");
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(270, 438, 1030, 150), "Password:");
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRect(710, 626, 500, 100), "Remember Me");
	}	
}

/*
 * On a click or tap over its collider, collects the nickname, password and remember-me choice from
 * tagged login widgets. It passes them to PLManager.LoginUser, taking the VIP flag from the game
 * state.
 */
using UnityEngine;

public class LoginButton : MonoBehaviour 
{	
	private PLManager plManager;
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
				LoginUser();
			}
			
		}	
	}
	
	void LoginUser()
	{
		GameObject nicknameTextFieldGO = GameObject.FindGameObjectWithTag("UserIDTextField");	
		GameObject passwordTextFieldGO = GameObject.FindGameObjectWithTag("PasswordTextField");
		
		string nickname = nicknameTextFieldGO.GetComponent<PLUITextField>().text;
		string password = passwordTextFieldGO.GetComponent<PLUIPasswordField>().text;
		
		GameObject rememberMeGO = GameObject.FindGameObjectWithTag("LGRememberMe");
		bool isRememberMe = rememberMeGO.GetComponent<RememberMeCheckbox>().isRememberMe;
		
		// Only a checked box writes the preference; an unchecked box leaves any stored value
		// untouched.
		if(isRememberMe == true)
		{
			PlayerPrefs.SetString("isRememberMe", "true");
		}
		
		// pass in whether is vip or not
		bool isvip = false;
		string gameWorld =  plManager.gameWorld;
		if (plManager.plGameState == PLManager.PLGameState.VIP_LOGIN)
		{
			isvip = true;
			gameWorld += "-M";
		}

		// isvip is true only in the VIP_LOGIN state.
		plManager.LoginUser(nickname,password,isvip,0,"");			
	}
}

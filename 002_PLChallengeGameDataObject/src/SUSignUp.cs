/*
 * Finishes sign-up on a click over this object's collider. RegisterUser gathers the nickname and
 * the state of the agree checkbox, together with the email and password that SUNextButton stored
 * earlier.
 */
using UnityEngine;

public class SUSignUp : MonoBehaviour
{
	PLManager plManager;
	
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 mousePoint2D = new Vector2(mousePoint.x, mousePoint.y);
			
			if(collider2D == Physics2D.OverlapPoint (mousePoint2D))
			{
				RegisterUser();
			}
		}
	}
	
	void RegisterUser ()
	{
		GameObject nicknameGO = GameObject.FindGameObjectWithTag("SUNickname");
		string nickname = nicknameGO.GetComponent<PLUITextField>().text;
		
		GameObject agreeCheckboxGO = GameObject.FindGameObjectWithTag("SUAgreeCheckbox");
		bool isAgree = agreeCheckboxGO.GetComponent<PLUICheckbox>().isSelected;
		
		string email = PlayerPrefs.GetString("email");
		string password = SUNextButton.signUpPassword;
		
		// Only the checkbox is checked here; the nickname goes through as typed, even if it is
		// empty.
		if (isAgree) {
			plManager.RegisterUser(email, password, nickname);
		} else {
			plManager.DisplayErrorScreen("Please agree to the terms and conditions", false);
		}
	}
}

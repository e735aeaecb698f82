/*
 * Next button of the first sign-up step. A click on its collider reads the tagged email, password
 * and confirmation fields, then moves on to "Sign Up Screen 2" or shows an error.
 */
using UnityEngine;

public class SUNextButton : MonoBehaviour
{
	PLManager plManager;
	/// <summary>
	/// Static so that the value outlives this screen; SUSignUp reads it when registering.
	/// </summary>
	internal static string signUpPassword = string.Empty;
	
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
				GameObject emailGO = GameObject.FindGameObjectWithTag("SUEmailConfirm");
				GameObject passwordGO = GameObject.FindGameObjectWithTag("SUPassword");
				GameObject confirmPasswordGO = GameObject.FindGameObjectWithTag("SUPasswordConfirm");
				
				string email = emailGO.GetComponent<PLUITextField>().text;
				string password = passwordGO.GetComponent<PLUIPasswordField>().text;
				string confirmPassword = confirmPasswordGO.GetComponent<PLUIPasswordField>().text;
				
				// Both values are saved before the check, so a failed attempt still replaces the
				// earlier ones.
				PlayerPrefs.SetString("email", email);
				signUpPassword = password;
				
				// The two passwords must match exactly, and neither the password nor the email may
				// be empty.
				if (password == confirmPassword && password != string.Empty && email != string.Empty) {
					
					plManager.ShowScreen("Sign Up Screen 2");
					
				} else {
					
					plManager.DisplayErrorScreen("Please ensure that your email and password matches", false);
					
				}
			}
		}
	}
}

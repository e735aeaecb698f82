/*
 * Closes the error screen when a click or tap lands on this object's 2D collider, tested as a
 * world point through PLManager's camera. PLManager.CloseLoadingScreen brings back the screens
 * that DisplayErrorScreen disabled and hides the error screen. If a PL game is still in
 * progress, that is its score has not been accepted yet (a successful submit sets plGameMode back
 * to NO_MODE), inGameErrorDelegate is then called; PLManager sets it to ResubmitScore.
 */
using UnityEngine;

public class ERCloseButton : MonoBehaviour
{
	public delegate void InGameErrorDelegate ();
	public InGameErrorDelegate inGameErrorDelegate;

	PLManager plManager;

	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The button keeps its tag through DisplayErrorScreen and DisplayLoadingScreen, so only
			// act while the error screen is actually showing.
			if (!plManager.errorScreenGO.activeSelf)
			{
				return;
			}

			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 touchPosition = new Vector2(touchPoint.x, touchPoint.y);

			if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPosition))
			{
				plManager.CloseLoadingScreen();

				if (inGameErrorDelegate != null &&
					(plManager.plGameMode == PLManager.PLGameMode.SINGLE_MODE ||
					 plManager.plGameMode == PLManager.PLGameMode.PVP_MODE ||
					 plManager.plGameMode == PLManager.PLGameMode.GROUP_CHALLENGE_MODE))
				{
					inGameErrorDelegate();
				}
			}
		}
	}
}

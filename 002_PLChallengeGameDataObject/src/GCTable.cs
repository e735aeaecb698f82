/*
 * Draws the group-challenge list as a scrolling IMGUI window and moves it by touch. Update picks
 * the gem icon, counts down every challenge's remaining seconds once a second, and turns
 * single-finger touches into a selected row or a scroll offset. OnGUI copies the list from
 * PLManager and, only while PLManager.isGroupChallengeGames is true, draws the visible rows
 * through DoWindow and DoRow. Tapping a row hands that challenge to PLManager to open the next
 * screen. numRows and listSize are refreshed only in OnGUI, so Update works with the values from
 * the last GUI pass.
 */
#define DEBUG

using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GCTable : MonoBehaviour {
	public GUISkin       optionsSkin;
	public GUIStyle      rowSelectedStyle;

	private Texture2D	 gemTexture;	
	public  Texture2D    rowBGTexture;
	
	public  float        xPosition;
	public  float        yPosition;
	public  float        tableWidth;
	public  float        tableHeight;
	
	private Vector3      screenPosition;
	
	/// <summary>
	/// Overwritten from plManager.groupChallengeGames on every OnGUI pass, so any value set in the
	/// Inspector is replaced.
	/// </summary>
	public List<PLChallengeGameDataObject.PLChallengeGameData> groupChallengeGames;
	
	private PLManager    plManager;
	
	private bool 		isBlinkDateline = false;
	private float 		currentTime = 0.0f;
	
	// Inertia on scroll table
	private int          selected = -1;
	/// <summary>
	/// Signed scroll speed; while it is nonzero and no single touch is down, Update decays it to
	/// zero over inertiaDuration seconds, counted from timeTouchPhaseEnded.
	/// </summary>
	private float        scrollVelocity = 0.0f;            
	public  float        inertiaDuration = 0.75f; 
	private float        timeTouchPhaseEnded;            
	public  Vector2	     scrollPosition = Vector2.zero;
	private int          numRows;
	private Vector2      rowSize;
	public  Vector2      windowMargin;
	public  Vector2      listMargin;
	private Rect         windowRect;	
	private Vector2      listSize;
	
	private bool		 guiEnable;
	
	void Awake ()
	{	
		// Initializing aspect ratio
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();		
		
		// Read once here, so later changes to tableWidth do not change the row width.
		rowSize = new Vector2 (PLScreenFunctions.PLScreenHelper.PLWidth (tableWidth - 80f), PLScreenFunctions.PLScreenHelper.PLHeight (120f));
		windowRect   = PLScreenFunctions.PLScreenHelper.PLRect (185f, 298f, 1550f, 600f);
		
		guiEnable		= false;
	}
	
	void Update()
	{
		// Initializing gem level texture
		bool isMember = PlayerPrefs.GetString ("_isMember") == "true";
		// The icon is chosen again every frame, and any stored value other than the exact string
		// true counts as non-member.
		if(isMember == false)
		{
			gemTexture = plManager.gemNonMemberTexture;
		}
		else
		{
			gemTexture = plManager.gemGrade1Texture;
		}
		
		
		// Running timer
		currentTime += Time.deltaTime;
		
		// The timer resets to zero rather than subtracting one second, so the leftover fraction is
		// dropped each tick.
		if (currentTime >= 1.0f)
		{
			BlinkDateline();
			currentTime = 0.0f;
		}
		
		// Zero or several fingers clear the selection and let any remaining scroll velocity run
		// out.
		if ((Input.touchCount != 1)) {
			// Reset game selection when losing focus
			selected = -1;
            if (scrollVelocity != 0.0f) {
                // slow down until not moving
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				
				// At or past either end of the content, where the bottom is numRows * rowSize.y -
				// listSize.y, the velocity flips sign so the list moves back.
				if (scrollPosition.y <= 0 || scrollPosition.y >= numRows * rowSize.y - listSize.y) {
					scrollVelocity = - scrollVelocity;
				}
                
				// Update list scroll position. Lerp will smooth things out.
                float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
                // Example: with inertiaDuration 0.75 and 0.375 seconds since timeTouchPhaseEnded,
                // t is 0.5 and the list moves at half of scrollVelocity; once t reaches 1 the
                // speed is zero.
                scrollPosition.y += frameVelocity * Time.deltaTime;
                
				// Kill to velocity when list comes to a stop
				if (t >= 1.0f) {
					scrollVelocity = 0.0f;
				}
                               
            }
		} else {
			Touch t = Input.touches [0];
			bool inside = IsTouchInsideList (t.position);
			
			if ((t.phase == TouchPhase.Began) && inside) {
				// A new touch inside the list marks the row under the finger and stops any
				// inertia.
				selected = TouchToRowIndex (t.position);
				scrollVelocity = 0;
			} else if ((t.phase == TouchPhase.Canceled) || !inside) {
				selected = -1;
			} else if (t.phase == TouchPhase.Moved && inside) {
				// A drag counts as a scroll, not a selection; finger movement is scaled by
				// plManager.tableScrollOffset.
				selected = -1;
				// Scroll 
				scrollPosition.y += t.deltaPosition.y * plManager.tableScrollOffset;
				
			} else if ((t.phase == TouchPhase.Ended) && (selected > -1) && inside) {
				Debug.Log("Player selected row "+selected );
			} else if (t.phase == TouchPhase.Ended) {
				// A release after a drag starts the glide at the last frame's speed, if that
				// frame moved 10 pixels or more.
				if (Mathf.Abs(t.deltaPosition.y) >= 10.0f) {
					scrollVelocity = (int)(t.deltaPosition.y / t.deltaTime);
				}
				timeTouchPhaseEnded = Time.time;
			} else {
				// Continue touch but stationary
			}
		}
		
	}
	
	void OnEnable()
	{
		// Time.deltaTime drives both the countdown and the scroll decay, and it is zero while the
		// time scale is zero.
		Time.timeScale = 1.0f;

		guiEnable = true;
	}
	
	void OnDisable()
	{
		guiEnable = false;
			
		// Clearing this shared flag stops OnGUI from drawing the list until it is set again.
		plManager.isGroupChallengeGames = false;
	}
	
	void OnGUI ()
	{
		if(guiEnable == true && plManager.isGroupChallengeGames == true)
		{
			screenPosition = plManager.plCamera.WorldToScreenPoint (transform.position);
			screenPosition.x -= Screen.width / 2;
			screenPosition.y -= Screen.height / 2;
	
			// Apply GUI skin	
			GUI.skin            = optionsSkin;
			// These font sizes are written into the shared skin on every GUI pass.
			GUI.skin.label.fontSize  = PLScreenFunctions.PLScreenHelper.FontSize(14);
			GUI.skin.button.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
	
			listSize = new Vector2 (windowRect.width, windowRect.height);

			groupChallengeGames = plManager.groupChallengeGames;
			if (groupChallengeGames != null) {
				numRows = groupChallengeGames.Count;
				
				GUI.Window (0, windowRect, DoWindow, string.Empty);
			}
		}
		
	}
	
	void DoWindow (int windowID)
	{
		Rect listRect = new Rect (listMargin.x, listMargin.y, listSize.x, listSize.y);
		Rect viewRect = new Rect (0, 0, rowSize.x, numRows * rowSize.y);
		
		// Start scroll view
		scrollPosition = GUI.BeginScrollView (listRect, scrollPosition, viewRect, false, false);
			
		// Display rows in table
		Rect rowRect = new Rect (0, 0, rowSize.x, rowSize.y);
				
		// Only rows that overlap the visible band are drawn. Example: with rows 120 tall, scroll
		// 250 and a list 600 high, row 1 (120 to 240) is skipped and rows 2 to 7 are drawn.
		for (int i = 0; i < numRows; i++) {
			// check if row is actually inside the scroll view's "window"
			if (rowRect.yMax >= scrollPosition.y && rowRect.yMin <= scrollPosition.y + listRect.height) {
				bool pressed = false;
				string label = string.Empty;
				
				// DoRow draws the row content and its own click button; the button added here only
				// gives the touched row its style and logs.
				if (i == selected) {
					DoRow (rowRect.y, i);
					pressed = GUI.Button (rowRect, label, rowSelectedStyle);
					Debug.Log("Player mouse-clicked on row "+i );
				} else {
					DoRow(rowRect.y, i);
					pressed = GUI.Button (rowRect, label);
				}
	
				if (pressed) {
					if (Application.platform != RuntimePlatform.IPhonePlayer) {
						Debug.Log("Player mouse-clicked on row "+i );
					}
				}
			}
			rowRect.y += rowSize.y;// jump to next row
		}
		GUI.EndScrollView ();
	}
	
	int TouchToRowIndex(Vector2 touchPos)
	{
		// Touch y counts up from the bottom of the screen while GUI y counts down, so the value is
		// flipped before the scroll offset is added and the margins are removed.
		float y = Screen.height - touchPos.y;
		y += scrollPosition.y;
		y -= windowRect.y;
		y -= listMargin.y;
		// Example: Screen.height 1080 and touch y 700 give 380; with scroll 0, windowRect.y 20,
		// listMargin.y 0 and rows 120 tall, this is 360 / 120, which is row 3.
		int rowIndex = (int) (y / rowSize.y);
		rowIndex = Mathf.Min(rowIndex, numRows);   // Last row might have 0 height depending
		return rowIndex;
	}
	
	bool IsTouchInsideList(Vector2 touchPos)
	{
		Vector2 pos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		return new Rect (listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y).Contains (pos);
	}
		
	void DoRow (float rowOffset, int row)
	{		
		PLChallengeGameDataObject.PLChallengeGameData aChallengeGame = groupChallengeGames[row];

		
		GUI.DrawTexture (PLScreenFunctions.PLScreenHelper.PLRectRow (0.0f, 0f, 1550.0f, 120.0f, rowOffset), rowBGTexture);
		
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (47.0f,  31.0f, 500.0f, 100.0f, rowOffset), (row+1).ToString()); 
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (154.0f, 31.0f, 750.0f, 100.0f, rowOffset), aChallengeGame.game.name); 
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (850.0f, 31.0f, 500.0f, 100.0f, rowOffset), aChallengeGame.game.current.ToString() + "/"+ aChallengeGame.game.size.ToString()); 
		
		GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(1250.0f, 20.0f, 80.0f, 80.0f, rowOffset), gemTexture);
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (1350.0f, 31.0f, 500.0f, 100.0f, rowOffset), aChallengeGame.game.gems.ToString()); 
		
		// This invisible full-row button stores the clicked challenge as
		// selectedGroupChallengeGame and asks PLManager to open the second challenge screen with
		// it.
		if (GUI.Button (PLScreenFunctions.PLScreenHelper.PLRectRow(0f, 0f, 1550.0f, 120.0f, rowOffset), string.Empty)) {
			Debug.Log("Player mouse-clicked on row "+row );
			
			plManager.selectedGroupChallengeGame = aChallengeGame;
			plManager.ShowGroupChallengeScreen2(aChallengeGame);
		}
		
	}
	
	public void BlinkDateline()
	{
		// Each call flips isBlinkDateline and takes one second off every challenge, stopping at
		// zero; before a GUI pass has copied the list there is nothing to count down.
		isBlinkDateline = !isBlinkDateline;
		
		for (int i = 0; groupChallengeGames != null && i < groupChallengeGames.Count; i++) {
			PLChallengeGameDataObject.PLChallengeGameData challengeGame = groupChallengeGames[i];
			
			if (challengeGame.remainingSeconds > 0) {
				challengeGame.remainingSeconds--;
			} 
		}
		
	}
	
	// Formatting seconds as minutes and seconds
	private string FormatTimeToMinSecBlink(int seconds){
		string timeString = "";
				
		// Example: 125 seconds gives m = 2 and sec = 5, which is formatted as "02m    05s".
		int m = Mathf.FloorToInt (seconds / 60.00f);
		string mstr;
		if (m < 10) {
			mstr = "0" + m;
		} else {
			mstr = m.ToString ();
		}
		
		
		int sec = Mathf.RoundToInt (seconds % 60.00f); 
		string s;
		if (sec < 10) {
			s = "0" + sec;
		} else {
			s = sec.ToString ();
		}
		
		timeString = mstr + "m    " + s + "s";
		
		return timeString;
	}
	
}

/*
 * Draws the players of one group challenge as a scrolling IMGUI window, using the same touch,
 * inertia and row-visibility logic as the challenge list. On each OnGUI pass, while
 * PLManager.isGroupChallengeGames is true, it reads the challenge from the GCScreen2 component on
 * the object tagged GCScreen2 and draws that challenge's players. The current user, fetched when
 * the component is enabled, gets its own row background. Tapping a row only logs it.
 */
#define DEBUG

using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GCTable2 : MonoBehaviour {
	public GUISkin       optionsSkin;
	public GUIStyle      rowSelectedStyle;
	
	public  Texture2D    rowBGTexture;
	public  Texture2D    rowUserBGTexture;

	public  float        xPosition;
	public  float        yPosition;
	public  float        tableWidth;
	public  float        tableHeight;
	
	private Vector3      screenPosition;
	
	/// <summary>
	/// Both fields are overwritten from GCScreen2 on every OnGUI pass, so any values set in the
	/// Inspector are replaced.
	/// </summary>
	public PLChallengeGameDataObject.PLChallengeGameData challengeGame;
	public List<PLChallengeGameDataObject.PLChallengeGameData.Player> players;
	
	/// <summary>
	/// Read in OnEnable, so a change of user only shows up after the list is enabled again.
	/// </summary>
	private PLPlayerDataObject.PLPlayerData    currentUser;
	private PLManager    plManager;
	
	// Inertia on scroll table
	private int          selected = -1;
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
		
		rowSize = new Vector2 (PLScreenFunctions.PLScreenHelper.PLWidth (tableWidth - 80f), PLScreenFunctions.PLScreenHelper.PLHeight (120f));
		// Same placement as the challenge list but 400 tall, so fewer rows are visible at once.
		windowRect   = PLScreenFunctions.PLScreenHelper.PLRect (185f, 298f, 1550f, 400f);
		
		guiEnable		= false;
	}
	
	void OnEnable()
	{
		// Fetched before any GUI pass that compares player ids against it.
		currentUser = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();
		
		guiEnable   = true;
	}
	
	void OnDisable()
	{
		guiEnable = false;

		// This is the same PLManager flag the challenge list checks, so disabling this list also
		// stops that one from drawing.
		plManager.isGroupChallengeGames = false;
	}
	
	void Update()
	{
		if ((Input.touchCount != 1)) {
			// Reset game selection when losing focus
			selected = -1;
            if (scrollVelocity != 0.0f) {
                // slow down until not moving
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				
				// The bounds use numRows and listSize from the last OnGUI pass; past either end
				// the velocity flips sign.
				if (scrollPosition.y <= 0 || scrollPosition.y >= numRows * rowSize.y - listSize.y) {
					scrollVelocity = - scrollVelocity;
				}
                
				// Update list scroll position. Lerp will smooth things out.
                float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
                // Example: inertiaDuration 0.75 and 0.6 seconds since timeTouchPhaseEnded give t =
                // 0.8, so the list moves at one fifth of scrollVelocity this frame.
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
				// Starts a selection at the row under the finger and stops any inertia; moving the
				// finger afterwards turns the touch into a scroll.
				selected = TouchToRowIndex (t.position);
				scrollVelocity = 0;
			} else if ((t.phase == TouchPhase.Canceled) || !inside) {
				selected = -1;
			} else if (t.phase == TouchPhase.Moved && inside) {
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
	
	void OnGUI ()
	{
		if(guiEnable == true && plManager.isGroupChallengeGames == true)
		{
			// The challenge is read again every frame, so the rows follow whatever challengeGame
			// GCScreen2 currently holds.
			GameObject g = GameObject.FindGameObjectWithTag("GCScreen2");
			challengeGame = g.GetComponent<GCScreen2>().challengeGame;
			players = challengeGame.players;
			
			screenPosition = plManager.plCamera.WorldToScreenPoint (transform.position);
			screenPosition.x -= Screen.width / 2;
			screenPosition.y -= Screen.height / 2;
	
			// Apply GUI skin	
			GUI.skin            = optionsSkin;
			GUI.skin.label.fontSize  = PLScreenFunctions.PLScreenHelper.FontSize(14);
			GUI.skin.button.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
	
			listSize = new Vector2 (windowRect.width, windowRect.height);

			// numRows follows players.Count; when there is no player list, nothing is drawn.
			if (players != null) {
				numRows = players.Count;
				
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
				
		// The visibility test matches the challenge list. Example: with rows 120 tall, scroll 100
		// and a list 400 high, rows 0 to 4 are drawn.
		for (int i = 0; i < numRows; i++) {
			// check if row is actually inside the scroll view's "window"
			if (rowRect.yMax >= scrollPosition.y && rowRect.yMin <= scrollPosition.y + listRect.height) {
				bool pressed = false;
				string label = string.Empty;
				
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
		// Example: Screen.height 1080 and touch y 680 give 400; adding scroll 100 and subtracting
		// windowRect.y 20 and listMargin.y 0 gives 480, which with rows 120 tall is row 4.
		float y = Screen.height - touchPos.y;
		y += scrollPosition.y;
		y -= windowRect.y;
		y -= listMargin.y;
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
		PLChallengeGameDataObject.PLChallengeGameData.Player player = players[row];
		
		// The row whose player id matches the current user gets rowUserBGTexture, and every other
		// row gets rowBGTexture.
		if (player.id == this.currentUser.id) {
			GUI.DrawTexture (PLScreenFunctions.PLScreenHelper.PLRectRow (0.0f, 0f, 1550.0f, 120.0f, rowOffset), rowUserBGTexture);
		} else {
			GUI.DrawTexture (PLScreenFunctions.PLScreenHelper.PLRectRow (0.0f, 0f, 1550.0f, 120.0f, rowOffset), rowBGTexture);
		}
		
		// The rank is the list position plus one, so it follows the order of players as given.
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (47.0f,  31.0f, 500.0f, 100.0f, rowOffset), (row+1).ToString()); 
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (310.0f, 31.0f, 500.0f, 100.0f, rowOffset), player.name); 
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (810.0f, 31.0f, 500.0f, 100.0f, rowOffset), "LEVEL " + player.level.ToString()); 
		GUI.Label (PLScreenFunctions.PLScreenHelper.PLRectRow (1216.0f, 31.0f, 500.0f, 100.0f, rowOffset), player.record); 
		
		// This full-row button only logs; unlike the challenge list, a tap opens nothing.
		if (GUI.Button (PLScreenFunctions.PLScreenHelper.PLRectRow(0f, 0f, 1550.0f, 120.0f, rowOffset), string.Empty)) {

			Debug.Log("Player mouse-clicked on row "+row );

		}
		
	}
}

/*
 * Holds the scrolling and row logic for the table of incoming games. Update picks the gem texture
 * by membership and turns single touches into row selection and drags, or runs decaying inertia
 * when there is not exactly one touch. DoWindow lays out the visible rows in a scroll view, and
 * DoRow draws each incoming game's host name, host level and gem count and opens the versus screen
 * in Incoming mode when clicked. DoWindow reads incomingGames, numRows and listSize, so those must
 * hold the list and its sizes before it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PLScreenFunctions;

//Manages the table in Incoming Games Screen
[ExecuteInEditMode]
public class INTable : MonoBehaviour
{
	public GUISkin optionsSkin;
	
	public GUIStyle rowSelectedStyle;
	
	/// <summary>
	/// Chosen each frame in Update from the membership preference and drawn beside each row's gem
	/// count.
	/// </summary>
	private Texture2D gemTexture;
	
	public Texture2D rowBGTexture = null;
	
	public float xPosition;

	public float yPosition;
	
	public float tableWidth;

	public float tableHeight;
	
	private Vector3 screenPosition;
	
	public List<PLGameDataObject.PLGameData> incomingGames;

	private PLPlayerDataObject.PLPlayerData currentUser;
	
	private PLManager plManager;
	
	/// <summary>
	/// Automatic scroll speed in GUI units per second; a touch that begins inside the list sets it
	/// to zero.
	/// </summary>
	private float scrollVelocity;
	
	private float timeTouchPhaseEnded;
	
	/// <summary>
	/// Row index under a touch that began inside the list, or -1 for none.
	/// </summary>
	private int selected = -1;
	
	public float inertiaDuration = 0.75f;

	public Vector2 scrollPosition;

	private int numRows;

	private Vector2 rowSize;

	public Vector2 windowMargin;

	public Vector2 listMargin;

	private Rect windowRect;

	private Vector2 listSize;
	
	void Awake ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		
		// Serialized fields are set before Awake, so tableWidth from the inspector is used here;
		// rows are the width minus 80 by 120 design units.
		rowSize = new Vector2 (PLScreenHelper.PLWidth(tableWidth-80), PLScreenHelper.PLHeight(120));
		
		windowRect = PLScreenHelper.PLRect(185, 298, 1550, 600);
	}
	
	void Update ()
	{
		bool isMember = PlayerPrefs.GetString ("_isMember") == "true";
		
		if (!isMember) {
			gemTexture = plManager.gemNonMemberTexture;
		} else {
			gemTexture = plManager.gemGrade1Texture;
		}
		
		// Handle the input if there is any
		if (Input.touchCount != 1) {
			// With zero or several touches, the selection clears and only inertia runs.
			selected = -1;
			
			// maybe inertia
			if (scrollVelocity != 0.0f) {
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded) / this.inertiaDuration;
				// if scrolled before the first or after the last element
				if (scrollPosition.y <= 0 || scrollPosition.y >= numRows*rowSize.y - listSize.y) {
					// At or past either end of the content the velocity flips so the list bounces
					// back.
					scrollVelocity = -scrollVelocity;
				}
				// Speed falls linearly to zero over inertiaDuration, e.g. a quarter remains after
				// 0.5625 seconds of 0.75.
				float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
				scrollPosition.y += frameVelocity * Time.deltaTime;
				
				// after n seconds, we've stopped
				if (t >= 1.0f)
					scrollVelocity = 0.0f;
			}
			return;
		} 
		
		// get the first input
		Touch touch = Input.touches[0];
		
		// handle the different types of input
		bool isInside = IsTouchInsideList(touch.position);
		if (touch.phase == TouchPhase.Began  && isInside)
		{
			selected = TouchToRowIndex(touch.position);
			
			// stop auto scrolling (if there was any)
			scrollVelocity = 0.0f;
		} else if (touch.phase == TouchPhase.Canceled || !isInside) 
		{
			// Checked before Moved and Ended, so those only run for touches inside the list.
			selected = -1;
		} else if (touch.phase == TouchPhase.Moved && isInside) 
		{
			selected = -1;
			// The sign of the manager's tableScrollOffset decides which way a drag scrolls.
			scrollPosition.y = scrollPosition.y + touch.deltaPosition.y * plManager.tableScrollOffset;
		} else if (touch.phase == TouchPhase.Ended && selected > -1 && isInside) 
		{
			Debug.Log ("Player selected row " + selected);
		} else if (touch.phase == TouchPhase.Ended) 
		{
			// A release after a drag starts the glide at the last frame's speed, if that
			// frame moved 10 pixels or more.
			if (Mathf.Abs (touch.deltaPosition.y) >= 10.0f) {
				scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
			}
			timeTouchPhaseEnded = Time.time;
		} else 
		{
		}
	}
	
	void OnGUI ()
	{
	}
	
	void DoWindow (int windowID)
	{
		Rect listRect   = new Rect (this.listMargin.x, this.listMargin.y, this.listSize.x, this.listSize.y);
		// Content height is rows times row height; e.g. 8 rows of 60 give 480.
		Rect contentRect = new Rect (0, 0, this.rowSize.x, this.numRows * this.rowSize.y);
		
		scrollPosition = GUI.BeginScrollView (listRect, this.scrollPosition, contentRect, false, false);
		
		// calculate which lines are visible
		Rect rowRect = new Rect (0, 0, rowSize.x, rowSize.y);
		
		// Rows outside the visible band are skipped, but rowRect.y still advances for every row.
		for (int row = 0; row < numRows; row++)
		{
			// is this row visible?
			if (rowRect.yMax >= this.scrollPosition.y && rowRect.yMin <= this.scrollPosition.y + listRect.height)
			{
				bool clicked = false;
				string text = string.Empty;
				
				if (row == selected)
				{
					// The selected row is drawn normally, then covered by an empty-text button in
					// rowSelectedStyle.
					DoRow (rowRect.y, row);
					clicked = GUI.Button (rowRect, text, rowSelectedStyle);
					
					Debug.Log ("Player mouse-clicked on row " + row);		
				} else 
				{
					DoRow (rowRect.y, row);
					
					clicked = GUI.Button (rowRect, text);
				}
				
				if (clicked && Application.platform != RuntimePlatform.Android)
				{
					Debug.Log ("Player mouse-clicked on row " + row);		
				}
			}
			rowRect.y += rowSize.y;
		}
		GUI.EndScrollView ();
	}
	
	/// <summary>
	/// Same mapping as the history table: GUI y plus scroll, minus the window's top and the list margin, over row height;
	/// e.g. 240 over rows of 60 gives row 4. The cap at numRows allows one past the last index.
	/// </summary>
	int TouchToRowIndex (Vector2 touchPos)
	{
		float y = Screen.height - touchPos.y;
		y += this.scrollPosition.y;
		y -= this.windowRect.y;
		y -= this.listMargin.y;
		
		int line = (int)(y / rowSize.y);
		line = Mathf.Min (line, numRows);		
		return line;
	}
	
	/// <summary>
	/// Tests in GUI coordinates (y from the top) against the list rect offset by the window
	/// position.
	/// </summary>
	bool IsTouchInsideList (Vector2 touchPos)
	{
		Vector2 guiTouchPos = new Vector2 (touchPos.x, Screen.height - touchPos.y);
		
		Rect listScreenRect = new Rect(this.listMargin.x + this.windowRect.x, 
		                               this.listMargin.y + this.windowRect.y, this.listSize.x, this.listSize.y);
		return listScreenRect.Contains(guiTouchPos);
	}
	
	void DoRow(float rowOffset, int row)
	{
		// The index comes from DoWindow's loop, so incomingGames needs at least numRows entries.
		PLGameDataObject.PLGameData ig = this.incomingGames[row];
		
		
		GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
		
		GUI.Label (PLScreenHelper.PLRectRow(172, 30, 500, 100, rowOffset), ig.host.name);
		GUI.Label (PLScreenHelper.PLRectRow(634, 30, 500, 100, rowOffset), "LVL " + ig.host.level.ToString());
		GUI.DrawTexture (PLScreenHelper.PLRectRow(1104, 30, 80, 80, rowOffset), gemTexture);
		GUI.Label (PLScreenHelper.PLRectRow(1208, 30, 500, 100, rowOffset), ig.game.gems.ToString());
		
		
		if(GUI.Button( PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), string.Empty)){
			Debug.Log ("Player mouse-clicked on row " + row);
			
			// The incoming game goes in as the first ShowVersusScreen argument, with the mode
			// string "Incoming".
			plManager.ShowVersusScreen (ig, null, null, null, null, "Incoming");
		}
	}
}

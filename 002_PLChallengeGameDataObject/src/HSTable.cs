/*
 * Draws the manager's history games as a scrollable list inside an immediate-mode GUI window and
 * drives scrolling and row selection from single touches. Update picks the gem texture by
 * membership, refreshes the current user, and then either applies decaying inertia when there is
 * not exactly one touch, or handles that touch's phase. OnGUI copies the manager's list and row
 * count on each pass, but only while the manager's isHistoryGames flag is set, and OnDisable
 * clears that flag. DoWindow draws the visible rows through DoRow, whose full-row button opens the
 * versus screen.
 */
using UnityEngine;
using System.Collections.Generic;
using PLScreenFunctions;

//Manages the History Game Table
[ExecuteInEditMode]
public class HSTable : MonoBehaviour
{
	public GUISkin optionsSkin;
	
	public GUIStyle rowSelectedStyle;
	
	/// <summary>
	/// Chosen each frame in Update from the membership preference; DoRow draws it beside each row's
	/// gem count.
	/// </summary>
	private Texture2D gemTexture;

	public Texture2D rowBGTexture = null;
	public Texture2D challengeRowBGTexture = null;
	
	public float xPosition;
	public float yPosition;
	
	public float tableWidth;
	public float tableHeight;
	
	private Vector3 screenPosition;
	
	public List<PLHistoryDataObject.PLHistoryData> historyGames;

	private PLPlayerDataObject.PLPlayerData currentUser;
	
	private PLManager plManager;
	
	/// <summary>
	/// Automatic scroll speed in GUI units per second; a touch that begins inside the list sets it
	/// to zero.
	/// </summary>
	private float scrollVelocity;
	/// <summary>
	/// Start of the inertia decay; Update divides the time elapsed since it by inertiaDuration.
	/// </summary>
	private float timeTouchPhaseEnded;
	public float inertiaDuration = 0.75f;
	/// <summary>
	/// Row index under a touch that began inside the list, or -1 for none; DoWindow draws that row
	/// with rowSelectedStyle.
	/// </summary>
	private int selected = -1;
	
	/// <summary>
	/// Written by drags, inertia and GUI.BeginScrollView, and read when mapping a touch to a row.
	/// </summary>
	public Vector2 scrollPosition;
	/// <summary>
	/// Copied from the list count in OnGUI, so Update works with the count from the last GUI pass.
	/// </summary>
	private int numRows;
	private Vector2 rowSize;
	/// <summary>
	/// Not read: TouchToRowIndex, like the hit test, takes the window's top from windowRect.
	/// </summary>
	public Vector2 windowMargin;
	/// <summary>
	/// Offset of the list inside the window, used both for drawing and for touch hit tests.
	/// </summary>
	public Vector2 listMargin;
	
	private Rect windowRect;
	private Vector2 listSize;
	
	void Awake ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		
		// Serialized fields are set before Awake, so tableWidth from the inspector is already in
		// place here; rows are the table width minus 80 by 120 design units.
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
		
		this.currentUser = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser();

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
					// At or past either end of the content the velocity is reversed so the list
					// bounces; e.g. 10 rows of height 60 in a 300-high list reverse at 10*60 - 300
					// = 300.
					scrollVelocity = -scrollVelocity;
				}
				// Speed falls linearly to zero over inertiaDuration; with 0.75 seconds, half the
				// speed remains 0.375 seconds after the decay started.
				float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
					scrollPosition.y += frameVelocity * Time.deltaTime;
		
				// after n seconds, we've stopped
				if (t >= 1.0f)
					scrollVelocity = 0.0f;
			}
			// The touch handling below is skipped for this frame.
			return;
		} 
		
		// get the first input
		Touch touch = Input.touches[0];
		
		// handle the different types of input
		bool isInside = IsTouchInsideList(touch.position);
		if (touch.phase == TouchPhase.Began && isInside)
		{
			// A new touch inside the list selects the row under it and halts inertia.
			selected = TouchToRowIndex(touch.position);
				
				// stop auto scrolling (if there was any)
				scrollVelocity = 0.0f;
		} else if (touch.phase == TouchPhase.Canceled || !isInside) 
		{
			// This branch comes before Moved and Ended, so those two only ever run for touches
			// inside the list.
			selected = -1;
		} else if (touch.phase == TouchPhase.Moved && isInside) 
		{
			selected = -1;
			// Drags scroll by the touch delta times the manager's tableScrollOffset, whose sign
			// decides the scroll direction.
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

	void OnDisable()
	{
		// With the flag cleared, OnGUI draws nothing until the manager sets it again.
		plManager.isHistoryGames = false;
	}
	
	void OnGUI ()
	{
		if (plManager.isHistoryGames) {	
			this.screenPosition = plManager.plCamera.WorldToScreenPoint (transform.position);
			// Makes the position relative to the screen centre, e.g. pixel 960, 540 on a 1920 by
			// 1080 screen gives 0, 0.
			this.screenPosition.x = this.screenPosition.x - Screen.width / 2f;
			this.screenPosition.y = this.screenPosition.y - Screen.height / 2f;
		
			GUI.skin = optionsSkin;
			
			GUI.skin.label.fontSize = PLScreenHelper.FontSize(14);
			GUI.skin.button.fontSize = PLScreenHelper.FontSize(14);
			
			this.listSize = new Vector2 (windowRect.width, windowRect.height);
			
			// Copied on every GUI pass, so the table follows the manager's latest query results.
			this.historyGames = plManager.historyGames;
						
			if (this.historyGames != null) {
				this.numRows = this.historyGames.Count;	
				// Window id 0 with an empty title; DoWindow fills it.
				GUI.Window (0, windowRect, this.DoWindow, string.Empty);
			}
		}
	}
	
	void DoWindow (int windowID)
	{
		// In window coordinates: offset by listMargin and as large as the window.
		Rect listRect   = new Rect ( listMargin.x, listMargin.y, listSize.x, listSize.y);
		// Content height is rows times row height, e.g. 5 rows of 60 give 300; the list scrolls
		// once this exceeds its height.
		Rect contentRect = new Rect (0, 0, rowSize.x, numRows*rowSize.y);
		
		scrollPosition = GUI.BeginScrollView (listRect, scrollPosition, contentRect, false, false);

				// calculate which lines are visible
		Rect rowRect = new Rect (0, 0, rowSize.x, rowSize.y);
				
				// Only rows overlapping the band from scrollPosition.y to scrollPosition.y plus
				// the list height are drawn, but rowRect.y advances for every row so the offsets
				// stay right.
				for (var row = 0; row < numRows; row++) {
						// is this row visible?
						if (rowRect.yMax >= scrollPosition.y
								&& rowRect.yMin <= scrollPosition.y + listRect.height) {
							bool clicked = false;
							string text = string.Empty;
								if (row == selected) {
										// DoRow draws the content and its own full-row button
										// first; the selected row then gets an empty-text button
										// in rowSelectedStyle on top.
										DoRow (rowRect.y, row);
										clicked = GUI.Button (rowRect, text, rowSelectedStyle);
										
										Debug.Log ("Player mouse-clicked on row " + row);		
										
								} else {
										DoRow (rowRect.y, row);
										
										clicked = GUI.Button (rowRect, text);
								}
								
								if (clicked && Application.platform != RuntimePlatform.Android) {
									Debug.Log ("Player mouse-clicked on row " + row);		
								}
						}
			rowRect.y += rowSize.y;
		}
		GUI.EndScrollView ();
	}
	 	
	/// <summary>
	/// Flips the bottom-up screen y to top-down GUI y, adds the scroll offset, subtracts the
	/// window's top and the list margin and divides by row height. E.g. height 1000, touch 700,
	/// scroll 50, top 100 and margin 10, rows 60: 300 + 50 - 110 = 240, row 4. The cap is numRows,
	/// one past the last index.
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
	/// Tests in GUI coordinates against the list rect offset by the window position; listSize comes
	/// from OnGUI, so it stays zero until a GUI pass has run.
	/// </summary>
	bool IsTouchInsideList (Vector2 touchPos)
	{
		Vector2 guiTouchPos = new Vector2 (touchPos.x, Screen.height - touchPos.y);
			
		Rect listScreenRect = new Rect(this.listMargin.x + this.windowRect.x, 
			this.listMargin.y + this.windowRect.y, this.listSize.x, this.listSize.y);
		return listScreenRect.Contains(guiTouchPos);
	}
	
	/// <summary>
	/// Tournaments get the challenge background and the game name; player-versus-player games get
	/// the normal background and the opponent's name. Other types draw no background or name, but
	/// the date, gem, gem count, status and full-row button follow for every row.
	/// </summary>
	void DoRow(float rowOffset, int row)
	{
		
		PLHistoryDataObject.PLHistoryData hg = this.historyGames[row];

		if (hg.game.type == "TOURNAMENT") {
			
			GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), challengeRowBGTexture);
			
			GUI.Label (PLScreenHelper.PLRectRow(350, 30, 400, 100, rowOffset), hg.game.name);
			
		} else if (hg.game.type == "PVP") {
			
			// When the current user hosted, the opponent is the guest; otherwise the host.
			if (currentUser.id == hg.host.id){
				GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
				
				GUI.Label (PLScreenHelper.PLRectRow(350, 30, 400, 100, rowOffset), hg.guest.name);
			}
			else{
				GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
				
				GUI.Label (PLScreenHelper.PLRectRow(350, 30, 400, 100, rowOffset), hg.host.name);
			}
		}
		
		// Two-digit day, month and year separated by hyphens.
		string timeString = string.Format ("{0:dd-MM-yy}", hg.game.date);
		GUI.Label (PLScreenHelper.PLRectRow(40, 30, 500, 100, rowOffset), timeString);
		GUI.DrawTexture(PLScreenHelper.PLRectRow(800, 20, 80, 80, rowOffset), gemTexture);
		GUI.Label (PLScreenHelper.PLRectRow(950, 30, 500, 100, rowOffset), hg.game.gems.ToString());
		GUI.Label (PLScreenHelper.PLRectRow(1200, 30, 500, 100, rowOffset), hg.game.status);
		
		// The history record goes in as the second ShowVersusScreen argument, with a mode string
		// picked by game type.
		if(GUI.Button( PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), string.Empty)){
			Debug.Log ("Player mouse-clicked on row " + row);
			
			if (hg.game.type == "TOURNAMENT") {
				
				plManager.ShowVersusScreen(null, hg, null, null, null, "HistoryGroupChallenge");
				
				
			} else if (hg.game.type == "PVP") {
				
				plManager.ShowVersusScreen(null, hg, null, null, null, "HistoryPVP");
			}
		}
	}
}

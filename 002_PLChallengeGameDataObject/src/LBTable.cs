/*
 * Draws leaderboard rows from PLManager.leaderboardPlayers in a scrollable GUI window, highlights
 * the signed-in player, and opens a head-to-head view for a clicked row. While
 * PLManager.isLeaderboardPlayers is set, OnGUI refreshes the list and row count each frame.
 * DoWindow draws only the rows that overlap the visible band, and DoRow paints each row's columns.
 * Update turns single-finger drags into scrolling and keeps the pressed row index. LBCurrentType,
 * LBLeagueButton and LBLeagueTable show and hide this object.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LBTable : MonoBehaviour 
{	
	public GUISkin optionsSkin;
		
	public GUIStyle rowSelectedStyle;
	
	public Texture2D gemTexture;
	
	public Texture2D rowBGTexture;
	public Texture2D rowUserBGTexture;
		
	public float xPosition;
	public float yPosition;
	public float tableWidth;
	public float tableHeight;
	
	// The 2D table must be in a fixed position to be listed with the MGUI method
	// This position is the top-left corner of the table in screen co-ordinates
	private Vector3 screenPosition;
	
	public List<PLPlayerDataObject.PLPlayerData> leaderboardPlayers;

	/// <summary>
	/// Set in OnEnable and compared by id in DoRow to choose the row background.
	/// </summary>
	private PLPlayerDataObject.PLPlayerData currentUser;
	
	private PLManager plManager;
		
	private float scrollVelocity = 0;
    private float timeTouchPhaseEnded;
	public Vector2 scrollPosition = Vector2.zero;
	private int numRows;
	private Vector2 rowSize;
	
	public float inertiaDuration = 0.75f;
	public Vector2 windowMargin;
	public Vector2 listMargin;	
	
	private int selected = -1;
	private Rect windowRect;
    private Vector2 listSize;
	
	void Awake()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
        // Rows are 80 design units narrower than the table and 120 high. PLScreenHelper converts
        // them into the same units as windowRect.
        rowSize = new Vector2(PLScreenFunctions.PLScreenHelper.PLWidth(tableWidth - 80), PLScreenFunctions.PLScreenHelper.PLHeight(120));
				
		// These rects should be modified based on the font sizes for different screens
		windowRect = PLScreenFunctions.PLScreenHelper.PLRect(185, 298, 1550, 600);
	}
	
	/// <summary>
	/// Runs after Awake, so plManager is already set. It runs again each time the table is
	/// re-enabled, which refreshes the user whose row is highlighted.
	/// </summary>
	void OnEnable()
	{
		currentUser = plManager.CurrentUser();
	}
	
	// Update is called once per frame
	void Update() 
	{
		// With zero or several fingers the selection is cleared, only inertia runs, and the
		// single-touch handling is skipped.
		if (Input.touchCount != 1) {
			selected = -1;
			
			if(scrollVelocity != 0.0f)
			{
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded)/inertiaDuration;
				
				// Inertia reverses at either end of the content. For example, 12 rows 120 high in
				// a 600-high list give a far limit of 1440 - 600 = 840. Lerp then fades the speed
				// to zero over inertiaDuration.
				if(scrollPosition.y <= 0f || scrollPosition.y >= (numRows * rowSize.y) - listSize.y)
				{
					scrollVelocity = -scrollVelocity;
				}
				
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0f, t);
				scrollPosition.y += frameVelocity * Time.deltaTime;
				
				if(t >= 1.0f)
				{
				 	scrollVelocity = 0.0f;
				}
			}
			return;
		}
	
		Touch touch = Input.touches[0];
		
		bool isInside = IsTouchInsideList(touch.position);
	
		// Branch order matters. A press inside records the row and stops inertia, a cancel or
		// touch outside clears it, and a drag inside clears it and scrolls.
		if (touch.phase == TouchPhase.Began && isInside ) {
			selected = this.TouchToRowIndex(touch.position);
			scrollVelocity = 0.0f ;
		} 
		else if (touch.phase == TouchPhase.Canceled || ! isInside) {
			selected = -1;
		} 
		else if (touch.phase == TouchPhase.Moved && isInside) {
			selected = -1;
			
			// Touch y grows upward, so the sign of PLManager.tableScrollOffset decides whether the
			// list follows the finger.
			scrollPosition.y += touch.deltaPosition.y * plManager.tableScrollOffset ;
			
		} 
		else if (touch.phase == TouchPhase.Ended && selected > -1 && isInside) {
			Debug.Log("Player selected row " + selected);	
		} 
		else if (touch.phase == TouchPhase.Ended) {
			// A release after a drag starts the glide at the last frame's speed, if that
			// frame moved 10 pixels or more.
			if (Mathf.Abs(touch.deltaPosition.y) >= 10.0f) {
				scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
			}
			timeTouchPhaseEnded = Time.time;
		} 
		else {

		}	
		
	}
	
	void OnGUI()
	{	
		if( plManager.isLeaderboardPlayers == true )
		{
			// This calculation must occur here to subtract the window component from the screen coords
		    // The window function is responsible for determining the position of the window based on the top-left anchor
			screenPosition = plManager.plCamera.WorldToScreenPoint(transform.position);
			screenPosition.x = screenPosition.x - Screen.width / 2.0f;
			screenPosition.y = screenPosition.y - Screen.height / 2.0f;
			
			GUI.skin = optionsSkin;
			
			// Sizes are set on the shared skin before the window is drawn, so every label in DoRow
			// uses them.
			GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
			GUI.skin.button.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
			
			this.listSize = new Vector2(this.windowRect.width, this.windowRect.height);

			leaderboardPlayers = plManager.leaderboardPlayers;
			
			if (leaderboardPlayers != null)
			{		
				numRows = leaderboardPlayers.Count;
				GUI.Window(0, this.windowRect, this.DoWindow, "");
			}
		}	
	}
	
	private void DoWindow(int windowID)
	{
		Rect listRect = new Rect(listMargin.x, listMargin.y, listSize.x, listSize.y);
		Rect contentRect = new Rect(0, 0, rowSize.x, numRows * rowSize.y);

		scrollPosition = GUI.BeginScrollView(listRect, scrollPosition, contentRect, false, false);

		Rect rowRect = new Rect(0,0,rowSize.x, rowSize.y);
		
		for(int row = 0 ; row < numRows ;  row++)
		{
			// Rows fully outside the visible band are skipped, but rowRect still advances, so
			// later rows keep their offsets.
			if(rowRect.yMax < scrollPosition.y || rowRect.yMin > scrollPosition.y + listRect.height) {
		
			} 
			else 
			{
				bool result = false;
				string content = "";

				// Highlight the selected row premanently OR temporarily based on platform (touch is an immediate press/release)
				if(row == selected) 
				{
					// Pick different backgrounds depending on stucture of the row
					
					DoRow(rowRect.y, row);
					result = GUI.Button(rowRect,content, rowSelectedStyle);	
				
					//Mouse buttons cannot be pressed on touch
					Debug.Log("Player mouse-clicked on row " + row);
					
				} 
				else 
				{
					// Pick different backgrounds depending on stucture of the row
					DoRow(rowRect.y, row);
					result = GUI.Button(rowRect,content);
				}
				
				if (result && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					Debug.Log("Player mouse-clicked on row " + row);
				}
			}
			
			rowRect.y += rowSize.y;
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Flips touch y to GUI's downward axis, adds the scroll, removes the window's top and the list
	/// margin and divides by the row height. For example, with screen height 1080, touch y 500,
	/// scroll 240, top 0 and margin 30: 580 + 240 - 30 = 790, and 790 / 120 truncates to row 6.
	/// </summary>
	private int TouchToRowIndex(Vector2 touchPos)
	{
		// Flip the Y-axis around
		float flippedPos = Screen.height - touchPos.y;	
		
		// Translate the flipped position to align with the scroll position
		flippedPos += scrollPosition.y;
		flippedPos = flippedPos - windowRect.y;
		flippedPos = flippedPos - listMargin.y ;				
		int rowIndex = (int)(flippedPos / rowSize.y);
		// Make sure the index doesn't exceed the number of rows (which would index error)
		rowIndex = Mathf.Min(rowIndex, numRows);
		return rowIndex;
	}
	
	private bool IsTouchInsideList(Vector2 touchPos)
	{
		Vector2 flippedPos = new Vector2(touchPos.x, Screen.height - touchPos.y );
		
		// Do not need windowMargin on this one as it is already had by the parent object
		Rect listRect = new Rect(listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y);
		bool isInside = listRect.Contains(flippedPos);
		
		return isInside;
	}
	
	// This function does the main work of drawing each row to the table
	// If you wish to add text, the font size must specifically be set per row element
	private void DoRow(float rowOffset, int row)
	{
		PLPlayerDataObject.PLPlayerData player = leaderboardPlayers[row];
		
		// Matching by id rather than by name picks out the signed-in player's row for
		// rowUserBGTexture.
		if( player.id == currentUser.id)
		{
			GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowUserBGTexture);
		}
		else
		{
			GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
		}
		
		// Columns sit at fixed design x offsets within the row: rank, name, level, record, then
		// games, wins and losses.
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(47, 30, 500, 100, rowOffset), player.pos.ToString());

		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(230, 30, 300, 100, rowOffset), player.name);
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(560, 30, 500, 100, rowOffset), "LVL " + player.level.ToString());
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(790, 30, 500, 100, rowOffset), player.record);

		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(1146, 30, 200, 100, rowOffset), player.gameCount.ToString());
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(1284, 30, 200, 100, rowOffset), player.winCount.ToString());
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(1415, 30, 200, 100, rowOffset), player.loseCount.ToString());
		
		// Transparency image to allow labels to be drawn on top of it + as mouse click input button
		if(GUI.Button(PLScreenFunctions.PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), ""))
		{
			Debug.Log("Player mouse-clicked on row " + row);
			// Only the clicked player is passed to the head-to-head view, with the string
			// "Leaderboard" as the last argument.
			plManager.ShowVersusScreen(null, null, player, null, null, "Leaderboard");
		}				
	}
}

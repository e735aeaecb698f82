/*
 * Draws the league list from PLManager.leagues in a scrollable GUI window so the player can filter
 * the leaderboard by league. While PLManager.isLeagues is set, OnGUI refreshes the list and row
 * count each frame. DoWindow draws only the rows that overlap the visible band, and DoRow paints
 * each row with a full-row button. Update turns single-finger drags into scrolling and tracks the
 * pressed row. LBLeagueButton and LBCurrentType show and hide this object.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LBLeagueTable : MonoBehaviour 
{	
	public GUISkin optionsSkin;
		
	public GUIStyle rowSelectedStyle;

	public Texture2D rowBGTexture;
		
	public float xPosition;
	public float yPosition;
	public float tableWidth;
	public float tableHeight;
	
	// The 2D table must be in a fixed position to be listed with the MGUI method
	// This position is the top-left corner of the table in screen co-ordinates
	private Vector3 screenPosition;
	
	private GameObject lbTableGO;
	
	public List<PLLeagueDataObject.PLLeagueData> leagues;

	private PLManager plManager;
		
	/// <summary>
	/// Inertia speed applied in Update. The decay runs only while it is nonzero, and a new press
	/// inside the list sets it to zero.
	/// </summary>
	private float scrollVelocity = 0;
    private float timeTouchPhaseEnded;
	public Vector2 scrollPosition = Vector2.zero;
	private int numRows;
	private Vector2 rowSize;
	
	public float inertiaDuration = 0.75f;
	public Vector2 windowMargin;
	public Vector2 listMargin;	
	
	/// <summary>
	/// Row index under a pressed finger, or -1 for none. It is cleared on drags, cancels, touches
	/// outside the list, and whenever the touch count is not one.
	/// </summary>
	private int selected = -1;
	private Rect windowRect;
    private Vector2 listSize;
	
	void Awake()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		lbTableGO = GameObject.FindGameObjectWithTag("LBTable");
        // Rows are as wide as the table and 90 design units high. PLScreenHelper converts both, so
        // scroll limits and hit-tests use the same units as windowRect.
        rowSize = new Vector2(PLScreenFunctions.PLScreenHelper.PLWidth(tableWidth), PLScreenFunctions.PLScreenHelper.PLHeight(90));
				
		// These rects should be modified based on the font sizes for different screens
		windowRect = PLScreenFunctions.PLScreenHelper.PLRect(970, 180, 400, 718);
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (Input.touchCount != 1) {
			selected = -1;
			
			if(scrollVelocity != 0.0f)
			{
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded)/inertiaDuration;
				
				// Reaching either end of the content reverses the velocity. For example, 10 rows
				// 90 high in a 718-high list give a far limit of 900 - 718 = 182.
				if(scrollPosition.y <= 0 || scrollPosition.y >= (numRows * rowSize.y) - listSize.y)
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
	
		// Branch order matters. A press inside starts a selection, a cancel or any touch outside
		// ends it, and a drag inside clears it and scrolls.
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
			// list moves with or against the finger.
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
		if( plManager.isLeagues == true )
		{
			// This calculation must occur here to subtract the window component from the screen coords
		    // The window function is responsible for determining the position of the window based on the top-left anchor
			screenPosition = plManager.plCamera.WorldToScreenPoint(transform.position);
			screenPosition.x = screenPosition.x - Screen.width / 2.0f;
			screenPosition.y = screenPosition.y - Screen.height / 2.0f;
			
			GUI.skin = optionsSkin;			
			
			this.listSize = new Vector2(this.windowRect.width, this.windowRect.height);

			leagues = plManager.leagues;
			
			if (leagues != null)
			{		
				numRows = leagues.Count;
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
			// Rows fully outside the visible band are not drawn, but rowRect still advances below,
			// so later rows keep their offsets.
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
	/// GUI y runs downward while touch y runs upward, so the point is flipped, shifted by the
	/// scroll, the window's top and the list margin, then divided by the row height. For example,
	/// with screen height 1080, touch y 600, scroll 50, top 0, margin 20 and rows 90: 1080 - 600 +
	/// 50 - 20 = 510, and 510 / 90 truncates to row 5.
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
		// Each rect goes through PLRectRow with rowOffset, so it scrolls with its row.
		PLLeagueDataObject.PLLeagueData league = leagues[row];
		
		GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(0, 0, 400, 90, rowOffset), rowBGTexture);
		
		GUI.skin.label.normal.textColor = Color.white;
		
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(17);
		
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(25, 25, 400, 70, rowOffset), league.name);
		
		GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
		GUI.skin.label.normal.textColor = Color.black;
		
		// Clicking a row stores the league id and name in PLManager and reloads with the current
		// period, column and direction. It then shows the player table and hides this list.
		if(GUI.Button(PLScreenFunctions.PLScreenHelper.PLRectRow(0, 0, 400, 90, rowOffset), ""))
		{
			Debug.Log("Player mouse-clicked on row " + row);
			plManager.lbLeague = league.id;
			plManager.lbLeagueName = league.name;
			plManager.RetrieveLeaderboard( plManager.lbLeague, plManager.lbType, plManager.lbOrder, plManager.lbAsc );
			lbTableGO.SetActive(true);
			GameObject.FindGameObjectWithTag("LBLeagueTable").SetActive( false );
		}		
	}
}

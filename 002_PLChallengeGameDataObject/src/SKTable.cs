/*
 * Draws the player's coin and gem stock as an IMGUI window that holds a scrollable list of rows,
 * and adds touch dragging with a fading glide. Awake finds the PLManager and sizes the rows and
 * the window through the screen helper. While plManager.isGemsStock is set, OnGUI copies
 * plManager.gemsStock and its row count, then opens the window; DoWindow draws the rows that are
 * in view and DoRow fills each one. Update reads listSize and numRows, which OnGUI sets, and
 * writes scrollPosition and selected, which DoWindow uses on the next draw.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class SKTable : MonoBehaviour {

	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;
	public Texture2D rowBGTexture;
	public float xPosition;
	public float yPosition;
	public float tableWidth;
	public float tableHeight;
	
	private Vector3 screenPosition;
	public List<PLGemsDataObject.PLGemsData> gemsStock;
	private PLPlayerDataObject.PLPlayerData currentUser;
	private PLManager plManager;
	/// <summary>
	/// Index of the row under the current touch, or -1 when no row is picked.
	/// </summary>
	private int selected = -1;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	public Vector2 scrollPosition;
	private int numRows;
	private Vector2 rowSize;
	public Vector2 windowMargin;
	public Vector2 listMargin;
	private Rect windowRect;
	private Vector2 listSize;
	public float inertiaDuration = 0.75f;
	
	void Awake () {
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		rowSize = new Vector2(PLScreenFunctions.PLScreenHelper.PLWidth(tableWidth - 80f), PLScreenFunctions.PLScreenHelper.PLHeight(120f));
		windowRect = PLScreenFunctions.PLScreenHelper.PLRect(185f, 298f, 1550f, 600f);
	}
	
	void Update () {
		
		// Zero touches or a multi-touch both clear the selection and only run the glide.
		if (Input.touchCount != 1) {
			
			selected = -1;
			
			if (scrollVelocity != 0.0f) {
				
				// slow down over time
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				
				// At the top (0) or the bottom (content height minus view height), the sign flips,
				// so the glide turns back from the edge.
				if (scrollPosition.y <= 0.0f
				    || scrollPosition.y >= (numRows*rowSize.y) - listSize.y) {
					
					scrollVelocity = -scrollVelocity;
					
				}
				
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.y += frameVelocity * Time.deltaTime;
				
				if (t >= 1.0f) {
					scrollVelocity = 0.0f;
				}
			}
			return;
		}
		
		//Dragging around
		
		Touch touch = Input.touches[0];
		
		bool touchIsInsideList = IsTouchInsideList(touch.position);
		
		// This branch is checked first, so a touch that begins inside picks a row and stops any
		// glide before the outside check runs.
		if (touch.phase == TouchPhase.Began && touchIsInsideList) {
			
			selected = TouchToRowIndex(touch.position);
			scrollVelocity = 0.0f;
			
		}  else if ( touch.phase ==  TouchPhase.Canceled || !touchIsInsideList ) {
			
			selected = -1;
			
		}  else if ( touch.phase == TouchPhase.Moved && touchIsInsideList ) {
			
			selected = -1;
			// The drag also clears the selection, so a touch that moved never reaches the Ended
			// branch with a row still picked.
			scrollPosition.y += touch.deltaPosition.y * plManager.tableScrollOffset;
			
		} else if (touch.phase == TouchPhase.Ended && selected > -1 && touchIsInsideList) {
			
			Debug.Log("Player selected row " + selected);
			
		} else if (touch.phase == TouchPhase.Ended) {
			
			// A release after a drag starts the glide at the last frame's speed, if that
			// frame moved 10 pixels or more.
			if (Mathf.Abs(touch.deltaPosition.y) >= 10.0f) {
				scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
			}
			timeTouchPhaseEnded = Time.time;
			
		}
	}
	
	void OnDisable ()
	{
		plManager.isGemsStock = false;
	}
	
	void OnGUI () {
		if (plManager.isGemsStock)
		{
			screenPosition = plManager.plCamera.WorldToScreenPoint(transform.position); //take the 3D position and project it onto the 2D camera screen plane
			screenPosition.x = screenPosition.x-(Screen.width/2f); //take away half the screenWitdh in order to make the screenPosition to be relative to the center of the screen
			screenPosition.y = screenPosition.y-(Screen.height/2f); //take away half the screenHeight in order to make the screenPosition to be relative to the center of the screen
			
			GUI.skin = optionsSkin;
			// These sizes are written onto the shared skin every frame, scaled from a base size of
			// 14.
			GUI.skin.label.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
			GUI.skin.button.fontSize = PLScreenFunctions.PLScreenHelper.FontSize(14);
			
			listSize = new Vector2(windowRect.width, windowRect.height);
			
			gemsStock = plManager.gemsStock;
			// A null list gives zero rows, and the window is not opened at all.
			numRows = gemsStock != null ? gemsStock.Count : 0;
			
			if (gemsStock != null)
			GUI.Window(0, windowRect, DoWindow, string.Empty);
		}
	}
	
	void DoWindow (int windowID) {
		
		Rect listRect = new Rect(listMargin.x, listMargin.y, listSize.x, listSize.y);
		// The content height is the row count times the scaled row height, which sets how far the
		// view can scroll.
		Rect containerRect = new Rect(0, 0, rowSize.x, numRows * rowSize.y);
		scrollPosition = GUI.BeginScrollView(listRect, scrollPosition, containerRect, false, false);
		
		Rect rowRect = new Rect(0, 0, rowSize.x, rowSize.y);
		
		for (int i = 0; i < numRows; i++) {
			
			// Only rows that overlap the visible band from scrollPosition.y to that value plus the
			// list height are drawn, but rowRect.y still advances for every row.
			if (rowRect.yMax >= scrollPosition.y &&
			    rowRect.yMin <= (scrollPosition.y + listRect.height)) {
				
				bool mouseClicked = false;
				string rowString = string.Empty;
				
				// The touch-selected row gets rowSelectedStyle for its overlay button; the other
				// rows get the skin's default button.
				if (i == selected) {
					
					DoRow(rowRect.y, i); // call the contents of the list row
					mouseClicked = GUI.Button(rowRect, rowString, rowSelectedStyle);
					Debug.Log("Player mouse-clicked on row " + i);
					
				} else {
					
					DoRow(rowRect.y, i); // call the contents of the list row
					mouseClicked = GUI.Button(rowRect, rowString);
					
				}
				
				// On iPhone, clicks are not logged here, because touches are handled in Update.
				if (mouseClicked && Application.platform != RuntimePlatform.IPhonePlayer) {
					Debug.Log("Player mouse-clicked on row " + i);
				}
				
			}
			rowRect.y += rowSize.y; // get ready for the next row
			
		} // end for
		
		GUI.EndScrollView();
		
	}
	
	/// <summary>
	/// Turns a bottom-origin touch y into a row index. For example, with a screen height of 1080, a
	/// touch at y 700, a scroll of 100, a window top of 200, a list margin of 40 and a row height
	/// of 120: 380 + 100 - 240 = 240, which gives row 2.
	/// </summary>
	int TouchToRowIndex (Vector2 touchPos) {
		
		float offsetY = Screen.height-touchPos.y; // Flip sign because touch coords and GUI coords are reversed
		offsetY += scrollPosition.y; // To account for the current scrolling offset
		offsetY -= windowRect.y; // The window pixel offset in GUI coords
		offsetY -= listMargin.y;  // The list pixel offset inside the window
		
		int touchIndex = (int) (offsetY / rowSize.y);
		// The index is capped at numRows.
		touchIndex = Mathf.Min(touchIndex, numRows);
		
		return touchIndex;
		
	} // end TouchToRowIndex
	
	bool IsTouchInsideList (Vector2 touchPos) {
		
		// The list rect is the window position plus listMargin, in top-origin GUI coordinates.
		Vector2 p = new Vector2(touchPos.x, Screen.height - touchPos.y); // Flip coords around
		Rect listRect = new Rect(listMargin.x + windowRect.x, listMargin.y + windowRect.y,
		                         listSize.x, listSize.y);
		
		return listRect.Contains(p);
		
	} // end IsTouchInsideList
	
	void DoRow (float rowOffset, int row) {
		
		// Row 0 is always the coin entry; the later rows are gems whose label and icon depend on
		// the "_isMember" preference being exactly "true".
		PLGemsDataObject.PLGemsData gemsData = gemsStock[row]; //get current gems data entry
		bool isMember = (PlayerPrefs.GetString("_isMember") == "true");
		
		GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(0f, 0f, 1550f, 120f, rowOffset),rowBGTexture);
		
		string gemName = string.Empty;
		
		if (row == 0) {
			gemName = "COINS";
		} else {
			if (isMember) {
				gemName = plManager.gemMemberName + " " + gemsData.grade;
			} else {
				gemName = plManager.gemNonMemberName;
			}
		}
		
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(313f, 30f, 500f, 100f, rowOffset),gemName);
		
		Texture2D gemIconTexture = plManager.coinTexture;
		// Row 1 changes with membership, rows 2 to 6 map to grades 5 down to 1, and any later row
		// keeps the coin icon set above.
		switch(row) {
		case 0:
			gemIconTexture = plManager.coinTexture;
			break;
		case 1:
			if (isMember) {
				gemIconTexture = plManager.gemGrade6Texture;
			} else {
				gemIconTexture = plManager.gemNonMemberTexture;
			}
			break;
		case 2:
			gemIconTexture = plManager.gemGrade5Texture;
			break;
		case 3:
			gemIconTexture = plManager.gemGrade4Texture;
			break;
		case 4:
			gemIconTexture = plManager.gemGrade3Texture;
			break;
		case 5:
			gemIconTexture = plManager.gemGrade2Texture;
			break;
		case 6:
			gemIconTexture = plManager.gemGrade1Texture;
			break;
		}
		
		GUI.DrawTexture(PLScreenFunctions.PLScreenHelper.PLRectRow(573f, 20f, 80f, 80f, rowOffset), gemIconTexture);
		GUI.Label(PLScreenFunctions.PLScreenHelper.PLRectRow(1021f, 31f, 500f, 100f, rowOffset),gemsData.amount.ToString());
		
		// An empty button covering the whole row catches clicks.
		if (GUI.Button(PLScreenFunctions.PLScreenHelper.PLRectRow(0f, 0f, 1550f, 120f, rowOffset), string.Empty)) {
			Debug.Log("Player mouse-clicked on row " + row);
		}
	}
}

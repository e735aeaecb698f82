/*
 * Draws friend-search results as a scrolling list inside a GUI window; each row shows avatar,
 * name, ranking, level and an add or remove friend button. OnGUI draws only while
 * PLManager.isSearchFriendsPlayers is set and pulls the player list from PLManager every pass.
 * DoWindow culls and lays out rows, and DoRow fills one. Update reads single touches: a touch that
 * begins in the list selects a row, and a drag inside it moves scrollPosition, which
 * BeginScrollView then uses and returns.
 */
using UnityEngine;
using System.Collections.Generic;
using PLScreenFunctions;
using PLPlayerDataObject;

/// <summary>
/// Update and OnGUI also run in the editor, so Awake's lookup needs a tagged PLManager in the
/// edited scene.
/// </summary>
[ExecuteInEditMode]
public class SFSearchFriendsTable : MonoBehaviour
{
	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;
	public Texture2D gemTexture;
	public Texture2D rowBGTexture;
	public Texture2D avatarTexture;
	public Texture2D avatarPlaceholderTexture;
	public Texture2D addFriendTexture;
	public Texture2D removeFriendTexture;

	private PLManager plManager;
	
	//the positions for the whole menu container - not necessary for this example if you have a single screen menu
	public float xPosition;
	public float yPosition;
	public float tableWidth;
	public float tableHeight;
	private Vector3 screenPosition;
	
	public List<PLPlayerData> searchFriendsPlayers;

	private float scrollVelocity = 0.0f;
	private float timeTouchPhaseEnded = 0.0f;
	public float inertiaDuration = 0.75f;		//stopping duration of touch scroll movement
	/// <summary>
	/// Shared by Update, which adds touch drags to it, and GUI.BeginScrollView, which draws from it
	/// and hands back the value to keep.
	/// </summary>
	public Vector2	scrollPosition;
	private int	numRows;
	private Vector2	rowSize;
	public Vector2 windowMargin;
	public Vector2 listMargin;		//the margin around the list
	private PLPlayerData currentUser;
	
	private Rect windowRect;
	private Vector2 listSize;
	/// <summary>
	/// Row index under the current touch, or -1 for none. It is set when a touch begins in the list
	/// and cleared by drags, cancels, leaving the list, or any touch count other than one.
	/// </summary>
	private int selected = -1;
	
	void Awake()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();

		// Row and window sizes are fixed here, so they follow the resolution at load time only.
		// Example at 1920×1080 with tableWidth 1550: rows are 1470 by 120 pixels and windowRect is
		// (185, 298, 1550, 600).
		rowSize = new Vector2 (PLScreenHelper.PLWidth (tableWidth - 80), PLScreenHelper.PLHeight (120.0f));
		windowRect = PLScreenHelper.PLRect (185f, 298f, 1550f, 600f);
	}
	
	void Update()
	{
		if (Input.touchCount != 1)
		{			//this cancels dragging when a second finger is detected.
			selected = -1;
			
			if (scrollVelocity != 0.0f)     //user launched the list, so slow it down over time
			{
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				if (scrollPosition.y <= 0 || scrollPosition.y >= numRows * rowSize.y - listSize.y)
				{
					scrollVelocity = -scrollVelocity;
				}
				
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0.0f, t );
				scrollPosition.y += frameVelocity * Time.deltaTime;     //for non-mobile users;       
				
				if (t >= 1.0f)			//touch velocity has reached zero, cancel this section of code
				{
					scrollVelocity = 0.0f;
				}
			}
		}
		else
		{
			Touch touch = Input.touches[0];
			// The test uses the touch's current position each frame, so a finger dragged out of
			// the list clears the selection and stops scrolling.
			bool inside = IsTouchInsideList(touch.position);			//check if the user as originally touched inside the list when the touch began
			
			if (touch.phase == TouchPhase.Began && inside)
			{
				selected = TouchToRowIndex(touch.position) ;
				scrollVelocity = 0.0f;
			}
			
			else if (touch.phase == TouchPhase.Canceled || !inside)
			{
				selected = -1;
			}
			else if (touch.phase == TouchPhase.Moved && inside)
			{
				selected = -1;
				// Touch y grows upward, so dragging the finger up raises scrollPosition.y and
				// moves the content up. tableScrollOffset on PLManager scales the step.
				scrollPosition.y += touch.deltaPosition.y * plManager.tableScrollOffset;
			}
			
			else if (touch.phase == TouchPhase.Ended && selected > -1 && inside)
			{
				Debug.Log ("Player selected row " + selected);
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				// A release after a drag starts the glide at the last frame's speed, if that
				// frame moved 10 pixels or more.
				if (Mathf.Abs (touch.deltaPosition.y) >= 10.0f)
				{
					scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
				}
				timeTouchPhaseEnded = Time.time;
			}
		}
	}
	
	void OnGUI()
	{
		if (plManager.isSearchFriendsPlayers) {
			screenPosition = plManager.plCamera.WorldToScreenPoint (transform.position);
			screenPosition.x = screenPosition.x - Screen.width / 2f;
			screenPosition.y = screenPosition.y - Screen.height / 2f;

			GUI.skin = optionsSkin;
			GUI.skin.label.fontSize = PLScreenHelper.FontSize (14);
			GUI.skin.button.fontSize = PLScreenHelper.FontSize (14);

			listSize = new Vector2 (windowRect.width, windowRect.height);
			
			searchFriendsPlayers = plManager.searchFriendsPlayers;

			if (searchFriendsPlayers != null) {
				numRows = searchFriendsPlayers.Count;
				GUI.Window (0, windowRect, DoWindow, string.Empty);
			}
		}
	}
	
	void DoWindow (int windowID)
	{
		//create a container for the list that is as big as the original scene's one, and then some adjustments
		Rect listWindow = new Rect (listMargin.x, listMargin.y, listSize.x, listSize.y);
		
		//the widget content that the scroll view displays is as big as numRows * rowHeight
		Rect scrollViewContent = new Rect (0, 0, rowSize.x, numRows * rowSize.y);
		
		//adjust the starting point & size of the visible window
		scrollPosition = GUI.BeginScrollView (listWindow, scrollPosition, scrollViewContent, false, false);
		Rect rowWindow = new Rect (0, 0, rowSize.x, rowSize.y);
		for (var i = 0; i < numRows; i++)
		{			//determines which rows are visible and draws only those
			// Draws only rows that overlap the visible band. Example with 120-pixel rows, scroll
			// 250 and a 600-pixel list: row 0 (0–120) is skipped, row 2 (240–360) and row 7
			// (840–960) are drawn, and row 8 (960–1080) is skipped.
			if (rowWindow.yMax >= scrollPosition.y && rowWindow.yMin <= scrollPosition.y + listWindow.height)
			{
				bool pressed = false;
				string text = string.Empty;
				
				if (i == selected)
				{          //create the row. if this one is the "selected" (highlighted) row, make sure to call it in order to trigger its touch event
					// DoRow runs before the full-row button, so its add or remove button handles
					// the click first.
					DoRow (rowWindow.y, i);
					pressed = GUI.Button (rowWindow, text, rowSelectedStyle);
					Debug.Log ("Player mouse-clicked on row " + i);
				}
				else
				{
					DoRow (rowWindow.y, i);
					pressed = GUI.Button (rowWindow, text);
				}
				
				if (pressed && Application.platform != RuntimePlatform.IPhonePlayer)
				{                  //this strips the list of iOS/Android functionality and allows you to use the mouse instead, for previewing or testing purposes
					Debug.Log ("Player mouse-clicked on row " + i);
				}
			}
			rowWindow.y += rowSize.y;
		}
		
		GUI.EndScrollView ();
	}
	
	int TouchToRowIndex (Vector2 touchPos)
	{																		//converts the touch input position to which index it may be referring to
		// Flips the touch y to GUI coordinates, then shifts it by the scroll position, the window's
		// top and the list margin. Example on a 1080-high screen with those two at zero, touch y
		// 500 and scroll 100: 580 + 100 = 680, and 680 / 120 gives row 5.
		float realY = Screen.height - touchPos.y;
		realY += scrollPosition.y;
		realY -= windowRect.y;
		realY -= listMargin.y;
		
		int index = (int)(realY / rowSize.y);
		index = Mathf.Min (index, numRows);
		
		return index;
	}
	
	bool IsTouchInsideList (Vector2 touchPos)
	{
		//for touches, Y position must be inverted (bottom is zero)
		Vector2 realTouchPos = new Vector2 (touchPos.x, Screen.height - touchPos.y);
		// The list's screen rect is the window position plus listMargin, sized like the window.
		Rect window = new Rect (listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y);
		return window.Contains (realTouchPos);
	}

	void DoRow (float rowOffset, int row)
	{
		PLPlayerData currentPlayer = searchFriendsPlayers [row];
		
		GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
		GUI.DrawTexture (PLScreenHelper.PLRectRow (121, 10, 100, 100, rowOffset), avatarTexture);
		GUI.DrawTexture (PLScreenHelper.PLRectRow(131, 20, 80, 80, rowOffset), avatarPlaceholderTexture);

		GUI.Label (PLScreenHelper.PLRectRow (330, 30, 300, 100, rowOffset), currentPlayer.name);
		GUI.Label (PLScreenHelper.PLRectRow (800, 30, 500, 100, rowOffset), currentPlayer.ranking);
		GUI.Label (PLScreenHelper.PLRectRow (1200, 30, 500, 100, rowOffset), "LEVEL " + currentPlayer.level);

		// Friendship is checked on every draw, so the button switches between add and remove as
		// soon as the PLManager's list changes.
		if (!plManager.IsFriendInFriendList(currentPlayer.id)){
			if(GUI.Button (PLScreenHelper.PLRectRow(1440, 10, 100, 100, rowOffset), addFriendTexture)){
				plManager.AddFriend(currentPlayer.id);
			}
		} else {
			if(GUI.Button (PLScreenHelper.PLRectRow(1440, 10, 100, 100, rowOffset), removeFriendTexture)){
				plManager.DeleteFriend(currentPlayer.id);
			}
		}
		
	}
}

/*
 * Draws the tournament standings as a scrollable IMGUI list inside a window and scrolls it from
 * single-finger touch input. While PLManager reports tournament games, OnGUI copies the game list
 * and row count from PLManager. DoWindow then draws only the rows that fall in the visible band,
 * each through DoRow. Update uses the same scrollPosition and row fields: a drag moves the list
 * directly, and a quick release starts a glide that fades out over inertiaDuration.
 */
using UnityEngine;
using System.Collections.Generic;
using PLScreenFunctions;


[ExecuteInEditMode()]
public class TRTable : MonoBehaviour
{
	PLManager plManager;
	
	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;
	/// <summary>
	/// This is the number of seconds over which the release speed falls linearly to zero. With
	/// 0.75, a flick at 1500 px/s is down to 750 px/s after 0.375 s.
	/// </summary>
	public float inertiaDuration = 0.75f;
	
	public Texture2D gemTexture;
	public Texture2D rowBGTexture;
    public Texture2D rowUserBGTexture;
	public float xPosition;
	public float yPosition;
	public float tableWidth;
	public float tableHeight;
	
	Vector3 screenPosition;
	public List<PLGameDataObject.PLGameData> tournamentGames;
    PLPlayerDataObject.PLPlayerData currentUser;

    float scrollVelocity;
    float timeTouchPhaseEnded;
	
	public Vector2 scrollPosition;
	 
	int numRows;
	int selected = -1;
	Vector2 rowSize;
	public Vector2 windowMargin;
	public Vector2 listMargin;
	Rect windowRect;
	Vector2 listSize;

	void Awake()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
		// The row size is computed once in Awake from tableWidth and scaled through
		// PLScreenHelper, so later changes to tableWidth do not resize the rows.
		rowSize = new Vector2(PLScreenHelper.PLWidth(tableWidth - 80), PLScreenHelper.PLHeight(120));
        windowRect = PLScreenHelper.PLRect (185, 265 + 33, 1550, 600);
	}
    void OnEnable() {
        currentUser = plManager.CurrentUser();
    }
	void Update()
	{

		// With zero touches or more than one, any selection is dropped and a running glide
		// continues.
		if( Input.touchCount != 1 ) {
			selected = -1;
            if (scrollVelocity != 0.0f)
            {
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                // At the top, or at the end of the content (numRows times the row height, minus
                // the visible height), the velocity sign flips so that the glide turns back.
                if ((scrollPosition.y <= 0.0f) || (scrollPosition.y >= ((numRows * rowSize.y) - listSize.y)))
                {
                    scrollVelocity = -scrollVelocity;
                }

                // Lerp clamps t to 1, so the speed falls linearly from the release value to zero.
                // For example, 1500 px/s at t = 0.2 gives 1200 px/s.
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                scrollPosition.y += frameVelocity * Time.deltaTime; // velocity is in pixels per second

                if (t >= 1.0f)
                {
                    scrollVelocity = 0.0f;
                }
            }
		}
		else {
			Touch touch = Input.touches[0];
			bool isValid = IsTouchInsideList(touch.position);
			
			if( touch.phase == TouchPhase.Began && isValid ) {
				selected = TouchToRowIndex(touch.position);
				scrollVelocity = 0.0f;
			}
			else if( touch.phase == TouchPhase.Canceled || !isValid ) {
				selected = -1; 
			}
			else if( touch.phase == TouchPhase.Moved && isValid ) {
				selected = -1; 
				// Dragging cancels the selection and moves the list by the finger's vertical
				// delta, scaled by PLManager.tableScrollOffset.
				scrollPosition.y += touch.deltaPosition.y * plManager.tableScrollOffset;
			}
			else if( touch.phase == TouchPhase.Ended ) {
                if ( selected > -1 && isValid )
                {
					Debug.Log ("Player selected row " + selected );
				}
				else {
                    // A glide starts only if the last frame moved at least 10 pixels. Its speed is
                    // that delta divided by the frame time, truncated to an integer: 30 px in 0.02
                    // s gives 1500 px/s.
                    if (Mathf.Abs(touch.deltaPosition.y) >= 10.0f)
                    {
                        scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
                    }
                    timeTouchPhaseEnded = Time.time;
				}
			}
		}
	}
	
	void OnGUI()
	{
		if (plManager.isTournamentGames) {
			screenPosition = plManager.plCamera.GetComponent<Camera>().WorldToScreenPoint (transform.position);
			screenPosition.x = screenPosition.x - Screen.width / 2f;
			screenPosition.y = screenPosition.y - Screen.height / 2f;

			GUI.skin = optionsSkin;
            
            GUI.skin.label.fontSize = PLScreenHelper.FontSize(14);
            GUI.skin.button.fontSize = PLScreenHelper.FontSize(14);

			listSize = new Vector2( windowRect.width, windowRect.height );
			
			tournamentGames = plManager.tournamentGames;
			
			if( (tournamentGames != null) ) {
				numRows = tournamentGames.Count;
				GUI.Window(0, windowRect,  DoWindow, string.Empty);
			}
		}
	}
	
	void DoWindow(int windowID) {
		Rect listRect = new Rect( listMargin.x, listMargin.y, listSize.x, listSize.y );  // the portion of the window we can see
		Rect contentRect = new Rect(0, 0, rowSize.x, numRows * rowSize.y);  // the whole kit and kaboodle
		
		scrollPosition = GUI.BeginScrollView(listRect, scrollPosition, contentRect, false, false);
		Rect rowRect = new Rect(0, 0, rowSize.x, rowSize.y);
		
		for( int i=0; i<numRows; i++ ) {
			// Rows outside the band from scrollPosition.y to scrollPosition.y plus the list height
			// are not drawn. rowRect.y still advances for them, so later rows keep their places.
			if( rowRect.yMax >= scrollPosition.y && rowRect.yMin <= scrollPosition.y + listRect.height ) {  // if row is visible
				bool tapped = false;
				string text = string.Empty;
				if( i == selected ) { 
					DoRow(rowRect.y, i );
					tapped = GUI.Button(rowRect, text, rowSelectedStyle);
					Debug.Log ("Player mouse-clicked on row " + i);
				}
				else {
					//Do this if the row is not selected
					DoRow(rowRect.y, i );
					tapped = GUI.Button(rowRect, text);
				}
				
				if( tapped && Application.platform != RuntimePlatform.Android ) {
					Debug.Log ("Player mouse-clicked on row " + i );
				}
			}
            rowRect.y += rowSize.y;
		}
      
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Turns a bottom-left touch position into a row index: flip y to top-down, add the scroll
	/// offset, subtract the window's top and the list margin, then divide by the row height. For
	/// example, with a screen height of 1080, touch y 780, scroll 240, top 100, margin 20 and a
	/// row height of 120, the result is 1080−780+240−100−20 = 420, which gives row 3. The index is
	/// capped at numRows.
	/// </summary>
	int TouchToRowIndex(Vector2 touchPos) {
		float yOffset = Screen.height - touchPos.y;
		yOffset += scrollPosition.y;
		yOffset -= windowRect.y;
		yOffset -= listMargin.y;
		int index = (int)(yOffset / rowSize.y);
		index = Mathf.Min( index, numRows );
		return index;
	}

	/// <summary>
	/// Flips the touch y to GUI top-down coordinates and tests it against the list area, placed at
	/// the window origin plus listMargin.
	/// </summary>
	bool IsTouchInsideList(Vector2 touchPos) {
		Vector2 pos = new Vector2( touchPos.x, Screen.height - touchPos.y );

		Rect rect = new Rect( listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y );
		
		return rect.Contains( pos );
	}
	
	/// <summary>
	/// Draws one standings row at rowOffset. The background is highlighted when the row's guest is
	/// the cached current user, and the row then shows position, name, level, record, games, wins
	/// and losses in fixed columns. A button covering the whole row opens the versus screen for
	/// this game with the type "Tournament".
	/// </summary>
	void DoRow(float rowOffset, int row) {
		PLGameDataObject.PLGameData game = tournamentGames[row];

        GUI.skin.label.fontSize = PLScreenHelper.FontSize(14);
        GUI.skin.button.fontSize = PLScreenHelper.FontSize(14);
        if (game.guest.id == currentUser.id)
        {
            GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowUserBGTexture);
        }
        else
        {
            GUI.DrawTexture(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), rowBGTexture);
        }
        GUI.Label(PLScreenHelper.PLRectRow(47, 30, 500, 100, rowOffset), game.guest.pos.ToString());
        GUI.Label(PLScreenHelper.PLRectRow(230, 30, 300, 100, rowOffset), game.guest.name);
        GUI.Label(PLScreenHelper.PLRectRow(560, 30, 500, 100, rowOffset), "LVL " + game.guest.level.ToString());
        GUI.Label(PLScreenHelper.PLRectRow(790, 30, 500, 100, rowOffset), game.guest.record);
        GUI.Label(PLScreenHelper.PLRectRow(1146, 30, 200, 100, rowOffset), game.guest.gameCount.ToString());
        GUI.Label(PLScreenHelper.PLRectRow(1284, 30, 200, 100, rowOffset), game.guest.winCount.ToString());
        GUI.Label(PLScreenHelper.PLRectRow(1415, 30, 200, 100, rowOffset), game.guest.loseCount.ToString());
        if (GUI.Button(PLScreenHelper.PLRectRow(0, 0, 1550, 120, rowOffset), string.Empty)) {
			Debug.Log ("Player mouse-clicked on row " + row );
            
            plManager.ShowVersusScreen(game, null, null, null, null, "Tournament");
		}
	}
}

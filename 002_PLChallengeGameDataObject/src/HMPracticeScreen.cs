/*
 * Shows the current player's practice statistics and counts down a qualification deadline with
 * Unity's immediate-mode GUI. OnEnable reads the player record from the data helper and the
 * deadline, played time and remaining played time from PlayerPrefs each time the screen is shown.
 * Update then subtracts frame time from the deadline, reformats it into hours and minutes, and
 * toggles a blinking colon once per accumulated second. OnGUI only draws these prepared values.
 * Start finds the shared PLManager, whose gem textures setGemSpriteForTag uses, so that method
 * must not run before Start.
 */
using UnityEngine;
using PLScreenFunctions;

//Manages the Practice Screen
public class HMPracticeScreen : MonoBehaviour {

	private PLPlayerDataObject.PLPlayerData currentUser;
	
	private PLManager plManager;
	
	private GameObject bestTextGO;
	private GameObject averageTextGO;
	private GameObject coinTextGO;
	private GameObject gemTextGO;
	private GameObject totalTimeGO;
	private GameObject datelineGO;
	private GameObject nameGO;
	private GameObject levelGO;
	private GameObject lastResultGO;	

	/// <summary>
	/// Seconds left until the deadline, built in OnEnable from stored hours and minutes; e.g. 2
	/// hours and 30 minutes give 2*3600 + 30*60 = 9000.
	/// </summary>
	private float dateline;

	/// <summary>
	/// Flipped once per second by Update; OnGUI draws the extra colon only while it is true, which
	/// produces the blink.
	/// </summary>
	private bool isBlinkDateline = false;

	/// <summary>
	/// Seconds accumulated since the last blink toggle.
	/// </summary>
	private float currentTime = 0f;

	public GUISkin defaultGUISkin;	

	private int playedTime;
	private int remainingPlayedTime;
	
	/// <summary>
	/// Recomputed every frame by UpdateDateline and drawn by OnGUI; this initial text shows only
	/// until the first Update.
	/// </summary>
	private string datelineString = "00:00";
	
	void Start ()
	{
		// If no object carries the PLManager tag, the lookup returns null and the GetComponent
		// call throws.
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager>();
	}
	
	void OnEnable ()
	{
		currentUser = PLPlayerDataObject.PLPlayerDataHelper.CurrentUser ();

		// Re-read on every enable, so the countdown restarts from the stored values whenever the
		// screen is shown again.
		dateline = PlayerPrefs.GetInt ("remainingHours") * 60 * 60 + PlayerPrefs.GetInt ("remainingMinutes") * 60;
		playedTime = PlayerPrefs.GetInt ("playedTime");
		remainingPlayedTime = PlayerPrefs.GetInt("remainingPlayedTime");
		
		// The countdown and blink both advance by Time.deltaTime, which is zero while timeScale is
		// zero.
		Time.timeScale = 1f;		
	}

	/// <summary>
	/// Swaps the sprite on the tagged object for one cut from the member or non-member gem texture,
	/// reusing the old sprite's rect. The pivot is normalized, so (0.5, 0.5) is the centre.
	/// </summary>
	public void setGemSpriteForTag (string tag)
	{
		GameObject gemGO = GameObject.FindGameObjectWithTag (tag);
		SpriteRenderer gemGOSR = gemGO.GetComponent<SpriteRenderer> ();

		Rect gemGORect = gemGOSR.sprite.rect;

		// Only the exact string "true" counts as membership; any other stored value means
		// non-member.
		bool isMember = PlayerPrefs.GetString ("_isMember") == "true";

		if (!isMember) {
			gemGOSR.sprite = Sprite.Create (plManager.gemNonMemberTexture, gemGORect, new Vector2 (0.5f, 0.5f));
		} else {
			gemGOSR.sprite = Sprite.Create (plManager.gemGrade1Texture, gemGORect, new Vector2 (0.5f, 0.5f));
		}
	}
	
	void Update ()
	{
		currentTime = currentTime + Time.deltaTime;
		
		// Once a second has accumulated, toggle the colon and restart the count; any time beyond
		// one second is dropped.
		if (currentTime >= 1){
			this.BlinkDateline();
			currentTime = 0f;
		}
		
		this.UpdateDateline ();
	}

	public void BlinkDateline ()
	{
		isBlinkDateline = !isBlinkDateline;
	}

	void OnGUI ()
	{
		GUI.skin = defaultGUISkin;
		GUI.skin.label.fontSize = PLScreenHelper.FontSize (12);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;

		GUI.Label (PLScreenHelper.PLRect (737f, 298f, 446f, 118f), currentUser.bestScore + " PTS");
		GUI.Label (PLScreenHelper.PLRect (737f, 470f, 446f, 118f), "-");
		GUI.skin.label.fontSize = PLScreenHelper.FontSize (18);
		// Zero or less remaining played time counts as qualified; the opening parenthesis is added
		// in the label below.
		string msg = (remainingPlayedTime > 0) ? "Not Qualified)" : "Qualified!)";
		// E.g. playedTime 125 and remainingPlayedTime 0 show "02:05 / 00:00" and "(Qualified!)" on
		// the next line.
		GUI.Label (PLScreenHelper.PLRect (715f, 629f, 500f, 200f), FormatTimeToMinSec(playedTime) + " / " + FormatTimeToMinSec(remainingPlayedTime) + "\n (" + msg);
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.fontSize = PLScreenHelper.FontSize (13);
		
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label (PLScreenHelper.PLRect (1338, 765, 400, 200), datelineString);

		// The colon is drawn only on alternate seconds, slightly above the deadline text.
		if (isBlinkDateline)
			GUI.Label (PLScreenHelper.PLRect (1338, 755, 400, 200), ":");
						
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
				
		GUI.Label (PLScreenHelper.PLRect (115, 560, 500, 100), currentUser.name);
		GUI.skin.label.fontSize = PLScreenHelper.FontSize (18);
		GUI.Label (PLScreenHelper.PLRect (115, 640, 500, 100), "Lvl " + currentUser.level + ", " + currentUser.ranking);
		GUI.Label (PLScreenHelper.PLRect (115, 720, 500, 100), "Last result");
		GUI.Label (PLScreenHelper.PLRect (115, 799, 500, 100), currentUser.record);
		GUI.skin.label.fontSize = PLScreenHelper.FontSize (22);
	}
	
	private void UpdateDateline ()
	{
		// Clamped at zero, so after the deadline the countdown stays at 00h 00m.
		dateline = Mathf.Max (0f, dateline - Time.deltaTime);
		
		datelineString = FormatTimeToHourMinBlink (Mathf.RoundToInt (dateline));
	}
	
	/// <summary>
	/// Two-digit minutes and seconds, e.g. 125 gives "02:05"; minutes above 99 keep all digits, so
	/// 6000 gives "100:00".
	/// </summary>
	private string FormatTimeToMinSec (int seconds)
	{
		int minutes = Mathf.FloorToInt (seconds / 60F);
		string minString;

		if (minutes < 10) {
			minString = "0" + minutes;
		} else {
			minString = minutes.ToString ();
		}

		int secs = Mathf.RoundToInt (seconds % 60F);
		string secString;

		if (secs < 10) {
			secString = "0" + secs;
		} else {
			secString = secs.ToString ();
		}

		return minString + ":" + secString;
	}
	
	/// <summary>
	/// Rounds to the nearest whole minute, then splits into hours and minutes; e.g. 9000 gives 150
	/// minutes and "02:30", and 89 seconds rounds to 1 minute, "00:01".
	/// </summary>
	private string FormatTimeToHourMin (int seconds)
	{
		int totalMinutes = Mathf.RoundToInt (seconds / 60F);
		int minutes = Mathf.FloorToInt (totalMinutes % 60F);
		string minString;

		if (minutes < 10) {
			minString = "0" + minutes;
		} else {
			minString = minutes.ToString ();
		}

		int hours = Mathf.FloorToInt (totalMinutes / 60F);
		string hourString;

		if (hours < 10) {
			hourString = "0" + hours;
		} else {
			hourString = hours.ToString ();
		}

		return hourString + ":" + minString;
	}
	
	/// <summary>
	/// Same rounding and split as FormatTimeToHourMin but with h and m suffixes and wide spacing;
	/// e.g. 9000 gives "02h    30m".
	/// </summary>
	private string FormatTimeToHourMinBlink (int seconds)
	{
		int totalMinutes = Mathf.RoundToInt (seconds / 60F);
		
		int minutes = Mathf.FloorToInt (totalMinutes % 60F);
		string minString;

		if (minutes < 10) {
			minString = "0" + minutes;
		} else {
			minString = minutes.ToString ();
		}

		int hours = Mathf.FloorToInt (totalMinutes / 60F);
		string hourString;

		if (hours < 10) {
			hourString = "0" + hours;
		} else {
			hourString = hours.ToString ();
		}

		return hourString + "h    " + minString + "m";
	}
}

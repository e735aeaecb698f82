/*
 * Draws a match result with immediate-mode GUI: the host on the left, the guest on the right and
 * the gem reward in the middle. Start finds the manager and the two status sprite objects, then
 * swaps the gem sprites by membership. OnGUI redraws from the result field on every GUI event, so
 * labels and status sprites follow it as soon as it is set.
 */
using UnityEngine;
using PLScreenFunctions;

public class WLScreen : MonoBehaviour
{
	private GameObject hostScoreGO;
	
	private GameObject hostNameGO;
	
	private GameObject hostLevelGO;

	private GameObject hostGemGO;

	private GameObject guestScoreGO;

	private GameObject guestNameGO;
	
	private GameObject guestLevelGO;

	private GameObject guestGemGO;
	
	private GameObject bidGO;

	private GameObject hostStatusGO;
	private GameObject guestStatusGO;

	public Sprite winSprite;
	public Sprite loseSprite;
	public Sprite drawSprite;
	
	public PLGameDataObject.PLGameData result;
	public string gameType;
	
	public int reward;
	
	public GUISkin defaultGUISkin;
	
	PLManager plManager;
	
	// Use this for initialization
	void Start ()
	{
		// The manager has to be found before setGemSpritesForTag runs, because that method reads
		// the manager's gem textures.
		plManager= GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		
		setGemSpritesForTag("WLGem");
		hostStatusGO=GameObject.FindGameObjectWithTag("WLHostStatus");
		guestStatusGO=GameObject.FindGameObjectWithTag("WLGuestStatus");
	}
	
	void OnGUI ()
	{		
		GUI.skin = defaultGUISkin;
		GUI.skin.label.fontSize= PLScreenHelper.FontSize(14);

		// Nothing is drawn until result is assigned.
		if(result!=null)
		{
			

			GUI.skin.label.fontSize=PLScreenHelper.FontSize(12);

			//HOST
			
			if(result.host.status=="WIN")
			{
				hostStatusGO.GetComponent<SpriteRenderer>().sprite=winSprite;

			}else if(result.host.status=="LOSE")
			{
				hostStatusGO.GetComponent<SpriteRenderer>().sprite=loseSprite;
			}else if(result.host.status=="DRAW")
			{
				hostStatusGO.GetComponent<SpriteRenderer>().sprite=drawSprite;
			}


			// A status other than WIN, LOSE or DRAW leaves the previous sprite in place, and
			// PENDING shows text instead of a score.
			if(result.host.status=="PENDING")
			{
				GUI.Label (PLScreenHelper.PLRect (545,220,500,150), "PENDING!");
			}else
			{
				GUI.Label (PLScreenHelper.PLRect (545,220,500,150), result.host.score + " PTS");
			}
			// GUI.skin is shared state, so each font size and alignment set here carries over to
			// every later label until it is changed again.
			GUI.skin.label.fontSize= PLScreenHelper.FontSize(14);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label (PLScreenHelper.PLRect (65,523,600,86), result.host.name);
			GUI.skin.label.fontSize = PLScreenHelper.FontSize(18);
			GUI.Label (PLScreenHelper.PLRect (65,603,600,65), "LVL " + result.host.level + ", " + result.host.ranking);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label (PLScreenHelper.PLRect (296,677,500,150), result.host.win.ToString ());
	
			
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.skin.label.fontSize=PLScreenHelper.FontSize(12);
			
			
			// The guest block repeats the host logic at right-hand positions.
			if(result.guest.status=="WIN")
			{
				guestStatusGO.GetComponent<SpriteRenderer>().sprite=winSprite;
				
			}else if(result.guest.status=="LOSE")
			{
				guestStatusGO.GetComponent<SpriteRenderer>().sprite=loseSprite;
			}else if(result.guest.status=="DRAW")
			{
				guestStatusGO.GetComponent<SpriteRenderer>().sprite=drawSprite;
			}
			
			
			if(result.guest.status=="PENDING")
			{
				GUI.Label (PLScreenHelper.PLRect (865,417,500,150), "PENDING!");
			}else
			{
				GUI.Label (PLScreenHelper.PLRect (865,417,500,150), result.guest.score + " PTS");
			}
			GUI.skin.label.fontSize= PLScreenHelper.FontSize(14);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label (PLScreenHelper.PLRect (1255,523,600,86), result.guest.name);
			GUI.skin.label.fontSize = PLScreenHelper.FontSize(18);
			GUI.Label (PLScreenHelper.PLRect (1255,603,600,65), "LVL " + result.guest.level + ", " + result.guest.ranking);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label (PLScreenHelper.PLRect (1485,677,500,150), result.guest.win.ToString ());
	
			
			
			GUI.skin.label.fontSize=PLScreenHelper.FontSize(14);
			GUI.skin.label.normal.textColor=Color.white;
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			// The shown reward is twice the game's gems, so a game worth 5 gems displays 10.
			GUI.Label (PLScreenHelper.PLRect (696,620,600,150), (result.game.gems*2).ToString ());
			// Colour and alignment go back to black and left alignment, so the next OnGUI pass
			// starts from those settings.
			GUI.skin.label.normal.textColor=Color.black;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;			
			
		}
		
		
		
	}

	/// <summary>
	/// Replaces each tagged gem sprite with one cut from the member or non-member texture, keeping
	/// the old sprite's rect.
	/// </summary>
	void setGemSpritesForTag(string tag)
	{
		
		GameObject[] gems=GameObject.FindGameObjectsWithTag(tag);
		
		for(int i=0;i<gems.Length;i++)
		{
			SpriteRenderer sr=gems[i].GetComponent<SpriteRenderer>();
			Rect spriteRect=sr.sprite.rect;
			
			// Only the exact string "true" counts as a member, and any other stored value or a
			// missing key gets the non-member texture.
			bool isMember=PlayerPrefs.GetString ("_isMember")=="true"?true:false;
			Debug.Log ("ismember: "+PlayerPrefs.GetString ("_isMember"));
			
			if(!isMember)
			{
				// The pivot is normalized, so (0.5, 0.5) centres it whatever the rect's size.
				sr.sprite= Sprite.Create(plManager.gemNonMemberTexture,spriteRect,new Vector2(0.5f,0.5f));
			}else
			{
				sr.sprite= Sprite.Create(plManager.gemGrade1Texture,spriteRect,new Vector2(0.5f,0.5f));
			}
		}
	}
}

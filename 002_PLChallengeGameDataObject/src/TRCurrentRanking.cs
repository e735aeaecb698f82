/*
 * Ranking dropdown of the tournament screen. Its sprite shows the chosen ranking, and each click
 * swaps between the ranking filter object and the tournament table. The ranking buttons close it
 * through isRankingFilter and EnableRankingButtons, and TRFilterButton reads whether
 * TRRankingFilterGO is active so it can ignore sort clicks while the list is open.
 */
using UnityEngine;

public class TRCurrentRanking : MonoBehaviour
{
	public bool isRankingFilter = false;
	GameObject TRBeginnerButtonGO;
	GameObject TRIntermediateButtonGO;
	GameObject TRAdvancedButtonGO;
	GameObject TRProfessionalButtonGO;
	GameObject TRWorldClassButtonGO;
	GameObject TRSuperstarButtonGO;
	GameObject TRLegendButtonGO;
	/// <summary>
	/// Public because TRFilterButton reads its active state.
	/// </summary>
	public GameObject TRRankingFilterGO;
	GameObject TRTableGO;
	
	public Sprite beginnerSprite;
	public Sprite intermediateSprite;
	public Sprite advancedSprite;
	public Sprite professionalSprite;
	public Sprite worldClassSprite;
	public Sprite superstarSprite;
	public Sprite legendSprite;
	
	PLManager plManager;
	
	void Awake ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
		// The lookup has to run before SetActive(false), because FindGameObjectWithTag finds only
		// active objects.
		TRRankingFilterGO = GameObject.FindGameObjectWithTag("TRRankingFilter");
		TRRankingFilterGO.SetActive(false);
		TRTableGO = GameObject.FindGameObjectWithTag("TRTable");
		EnableRankingButtons (false);
		// A stored value that matches none of these strings leaves the sprite unchanged.
		if (PlayerPrefs.HasKey("tournamentRanking"))
		{
			string ranking = PlayerPrefs.GetString("tournamentRanking");
			TRCurrentRanking TRCurrentRankingDisplay = GetComponent<TRCurrentRanking>();
			SpriteRenderer gameImage = GetComponent<SpriteRenderer>();
			if (ranking == "beginner") {
				gameImage.sprite = TRCurrentRankingDisplay.beginnerSprite;
			} else if (ranking == "intermediate") {
				gameImage.sprite = TRCurrentRankingDisplay.intermediateSprite;
			} else if (ranking == "advanced") {
				gameImage.sprite = TRCurrentRankingDisplay.advancedSprite;
			} else if (ranking == "professional") {
				gameImage.sprite = TRCurrentRankingDisplay.professionalSprite;
			} else if (ranking == "world class") {
				gameImage.sprite = TRCurrentRankingDisplay.worldClassSprite;
			} else if (ranking == "superstar") {
				gameImage.sprite = TRCurrentRankingDisplay.superstarSprite;
			} else if (ranking == "legend") {
				gameImage.sprite = TRCurrentRankingDisplay.legendSprite;
			}
		}
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePoint = plManager.plCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 mousePoint2D = new Vector2(mousePoint.x, mousePoint.y);
			
			if(collider2D == Physics2D.OverlapPoint(mousePoint2D))
			{
				Debug.Log("isRankingFilter: " + isRankingFilter.ToString());
				// isRankingFilter starts false and flips on each click, so clicks alternate
				// between showing the list and showing the table.
				EnableRankingButtons(!isRankingFilter);
				GameObject TRLeagueTable = GameObject.FindGameObjectWithTag("TRLeagueTable");
				// The league table is hidden on every toggle, so only one panel is shown at a
				// time. Tag lookup finds only active objects, so a hidden table is not found.
				if (TRLeagueTable != null) TRLeagueTable.SetActive(false);
				isRankingFilter = !isRankingFilter;
			}
		}
	}
	
	public void EnableRankingButtons (bool enable)
	{
		// The filter list and the tournament table are always set to opposite states.
		TRRankingFilterGO.SetActive(enable);
		TRTableGO.SetActive(!enable);
	}
}

/*
 * Every frame shows exactly one of two buttons: the tournament button when parentScreenName is
 * "Tournament Screen", otherwise the friends button. Both tagged buttons must be active at Start,
 * since FindGameObjectWithTag skips inactive objects.
 */
using UnityEngine;

public class SFScreen : MonoBehaviour {

	public string parentScreenName;
	GameObject friendsButtonGO;
	GameObject tournamentButtonGO;

	// Use this for initialization
	void Start () {
		friendsButtonGO = GameObject.FindGameObjectWithTag ("SFFriendsButton");
		tournamentButtonGO = GameObject.FindGameObjectWithTag ("SFTournamentButton");
	}
	
	// Update is called once per frame
	void Update () {

		if (parentScreenName == "Tournament Screen") {
			friendsButtonGO.SetActive(false);
			tournamentButtonGO.SetActive(true);
		} else {
			tournamentButtonGO.SetActive(false);
			friendsButtonGO.SetActive(true);
		}
	}
}

/*
 * Starts a match when a tap lands on this object's 2D collider. It reads the bid, game type and
 * opponent from the VS screen and passes them to the manager's StartPVPGame. Each game type keeps
 * its opponent in a different VS screen field, so the type decides which id is read.
 */
using UnityEngine;

public class VSStartButton : MonoBehaviour
{
	
	PLManager plManager;
	
	// Use this for initialization
	void Start ()
	{
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.GetMouseButtonDown (0)) {
			
			Vector3 touchPoint = plManager.plCamera.ScreenToWorldPoint (Input.mousePosition);
			Vector2 touchPosition = new Vector2 (touchPoint.x, touchPoint.y);
			
			// Matches only when the collider that OverlapPoint returns at the tap is this one; a
			// tap that misses every collider gets null and does nothing.
			if (collider2D == Physics2D.OverlapPoint (touchPosition)) {
				GameObject vsScreenGO = GameObject.FindGameObjectWithTag ("VSScreen");
				int bid=vsScreenGO.GetComponent<VSScreen> ().bid;
				string gameType=vsScreenGO.GetComponent<VSScreen> ().gameType;
				
				if(gameType=="Tournament")
				{
					long guestID= vsScreenGO.GetComponent<VSScreen> ().game.guest.id;
					plManager.StartPVPGame(bid,guestID,0,gameType);
				}else if(gameType=="Incoming")
				{
					// Incoming challenges pass the existing game id with zero bid and opponent,
					// while the other types pass the bid and an opponent id with zero game id.
					long gameID= vsScreenGO.GetComponent<VSScreen> ().game.game.id;
					plManager.StartPVPGame(0,0,gameID,gameType);
				}else if(gameType=="History")
				{
					long guestID= vsScreenGO.GetComponent<VSScreen> ().history.guest.id;
					plManager.StartPVPGame(bid,guestID,0,gameType);
				}else if(gameType=="Leaderboard" || gameType=="Friends" || gameType=="SearchFriends")
				{
					long pid= vsScreenGO.GetComponent<VSScreen> ().player.id;
					plManager.StartPVPGame(bid,pid,0,gameType);
				}else if(gameType=="GroupChallengePlayer")
				{
					long pid= vsScreenGO.GetComponent<VSScreen> ().challengeGamePlayer.id;
					plManager.StartPVPGame(bid,pid,0,gameType);
				}
			}
			
		}


	}
}

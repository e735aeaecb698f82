/*
 * Leaderboard screen component with no behaviour of its own.
 */
using UnityEngine;

public class LBScreen : MonoBehaviour 
{
	public LBScreen()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Caches the scene's PLManager on Awake, so an object tagged PLManager must already exist then.
 */
using UnityEngine;

public class SKScreen : MonoBehaviour {

	private PLManager plManager;

	// Use this for initialization
	void Awake () {
		plManager = GameObject.FindGameObjectWithTag ("PLManager").GetComponent<PLManager> ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}

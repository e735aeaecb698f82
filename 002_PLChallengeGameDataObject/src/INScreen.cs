/*
 * Caches the shared manager in Awake; its update handler does nothing.
 */
using UnityEngine;

//Incoming Games Screen
public class INScreen : MonoBehaviour
{
	private PLManager plManager;

	void Awake ()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
	}
}

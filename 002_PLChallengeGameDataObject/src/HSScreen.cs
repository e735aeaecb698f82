/*
 * Caches the shared manager in Awake; its update and enable handlers do nothing.
 */
using UnityEngine;

//History Screen
public class HSScreen : MonoBehaviour
{
	private PLManager plManager;

	void Awake()
	{
		plManager = GameObject.FindGameObjectWithTag("PLManager").GetComponent<PLManager>();
	}
	
	void Update ()
	{
	}
	
	void OnEnable ()
	{
	}
}

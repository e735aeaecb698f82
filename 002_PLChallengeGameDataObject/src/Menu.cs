/*
 * Menu component whose constructor and lifecycle methods are all empty.
 */
using UnityEngine;

public class Menu : MonoBehaviour 
{
	
	public Menu()
	{
		
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

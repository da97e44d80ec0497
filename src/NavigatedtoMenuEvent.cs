using System;
using UnityEngine;

public class NavigatedtoMenuEvent : MonoBehaviour
{
    public static event Action NavigatedToMenu;

	/// <summary>
	/// Raises NavigatedToMenu every time this object is enabled, if anything has subscribed.
	/// </summary>
	void OnEnable () 
	{
	    if (NavigatedToMenu != null)
	    {
	        NavigatedToMenu();
	    }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

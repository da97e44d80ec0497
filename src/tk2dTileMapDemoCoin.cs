/*
 * Runs the coin's sprite animation only while its renderer is visible to a camera; without an
 * assigned animator it logs an error and disables itself.
 */
using UnityEngine;

#pragma warning disable 618
public class tk2dTileMapDemoCoin : MonoBehaviour
{
	public tk2dSpriteAnimator animator;
	
	void Awake() 
	{
		if (animator == null)
		{
			Debug.LogError("Coin - Assign animator in the inspector before proceeding.");
			enabled = false;
		}
		else
		{
			animator.enabled = false;
		}
	}
	
	void OnBecameInvisible() 
	{
		if (animator.enabled)
		{
			animator.enabled = false;
		}
	}
	
	void OnBecameVisible() 
	{
		if (!animator.enabled)
		{
			animator.enabled = true;
		}
	}
}

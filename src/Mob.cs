/*
 * Wraps a fresh instance of a prefab together with a z offset. It exposes that instance's
 * activation and transform.
 */
using UnityEngine;

public class Mob
{  
	public GameObject GFX;
	public float zOffset;
		
	public Mob(GameObject GFX, float zOffset)
	{
		this.GFX = Object.Instantiate(GFX) as GameObject;
		this.zOffset = zOffset;
	}
	
	public void SetActive(bool active)
	{
		GFX.SetActive(active);
	}
	
	public void Unparent()
	{
	}
	
	public Transform transform
	{
		get{return GFX.transform;}
	}
}

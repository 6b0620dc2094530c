/*
 * Serializable trailer entry: its prefab and its dropping flag.
 */
using UnityEngine;

[System.Serializable]
public class Trailer
{	
	public GameObject trailerPrefab;
	public bool dropping;
}

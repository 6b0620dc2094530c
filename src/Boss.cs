/*
 * Serializable pair of a boss prefab and its chest generation point.
 */
using UnityEngine;

[System.Serializable]
public class Boss
{	
    public GameObject bossPrefab;
	public Transform chestGenerationPoint;
}

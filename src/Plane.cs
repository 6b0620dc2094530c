/*
 * Serializable pair of a plane prefab and its chest generation point.
 */
using UnityEngine;

[System.Serializable]
public class Plane
{	
    public GameObject planePrefab;
	public Transform chestGeznerationPoint;
}

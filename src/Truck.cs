/*
 * Serializable truck entry: prefab, anchor z offset and trailer flag.
 */
using UnityEngine;

[System.Serializable]
public class Truck
{
	public GameObject truckPrefab;
	public float anchorZOffset;
	public bool trailerAtached;
}

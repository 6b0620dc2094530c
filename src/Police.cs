/*
 * Serializable holder for a police vehicle prefab, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Police
{	
	public GameObject policePrefab;
}

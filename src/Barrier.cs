/*
 * Serializable holder for a barrier prefab, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Barrier
{
	public GameObject barrierPrefab;
}

/*
 * Serializable pairing of a chest prefab with its ChestType.
 */
using UnityEngine;

[System.Serializable]
public class Chest
{	
    public GameObject chestPrefab;
	public ChestType chestType;
}

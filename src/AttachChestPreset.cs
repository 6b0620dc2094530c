using UnityEngine;

public class AttachChestPreset : MonoBehaviour {
	public GameObject[] demPrefabz;
	private GameObject _prefab;

	/// <summary>
	/// A preset is spawned only while crane chests are enabled, picked at random from demPrefabz.
	/// </summary>
	void OnEnable()
	{
		if(ChestBehaviour.crane)
		{
			_prefab = Instantiate(demPrefabz[Random.Range(0,demPrefabz.Length)],transform.position, Quaternion.identity) as GameObject;
			_prefab.transform.parent = transform;
			_prefab.GetComponent<ChestsPreset>().Init();
		}

	}

	/// <summary>
	/// Disable runs before Destroy so the preset can clean up its chests first.
	/// </summary>
	void OnDisable()
	{
		if(_prefab != null)
		{
			_prefab.GetComponent<ChestsPreset>().Disable();
			Destroy(_prefab);
		}
	}
}

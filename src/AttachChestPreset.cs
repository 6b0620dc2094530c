/*
 * When enabled in crane mode, spawns a random chest preset as a child. When disabled, it tears
 * that preset down.
 */
using UnityEngine;

public class AttachChestPreset : MonoBehaviour {
	public GameObject[] demPrefabz;
	private GameObject _preset;

	void OnEnable()
	{
		if(ChestBehaviour.crane)
		{
			_preset = Instantiate(demPrefabz[Random.Range(0,demPrefabz.Length)],transform.position, Quaternion.identity) as GameObject;
			_preset.transform.parent = transform;
			_preset.GetComponent<ChestsPreset>().Init();
		}

	}

	void OnDisable()
	{
		if(_preset != null)
		{
			_preset.GetComponent<ChestsPreset>().Disable();
			Destroy(_preset);
		}
	}
}

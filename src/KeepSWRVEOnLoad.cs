/*
 * Keeps the first instance of this object alive across scene loads and destroys any later copy in
 * Awake.
 */
using UnityEngine;

public class KeepSWRVEOnLoad : MonoBehaviour {


	static bool objectCreated = false;
	
	void Awake() {
		if (!objectCreated) {
			objectCreated = true;
			DontDestroyOnLoad (gameObject);
		}
		else {
			DestroyImmediate(gameObject);
		}
	}
}

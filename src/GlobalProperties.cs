/*
 * Keeps one GlobalProperties object alive across scene loads and destroys any later copies as they
 * wake.
 */
using UnityEngine;

public class GlobalProperties : SingletonBehaviour<GlobalProperties>
{

	[HideInInspector]
	public string AppVersion;
	
	
	private static bool objectCreated = false;
	
	void Awake()
	{
		if (!objectCreated) {
			objectCreated =true;
			DontDestroyOnLoad (gameObject);
		} 
		else 
		{
			DestroyImmediate(gameObject);
		}

		
	}

}

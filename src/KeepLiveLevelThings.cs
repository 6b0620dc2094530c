/*
 * Keeps one instance of this object alive across scene loads. On each load it puts the managed
 * objects to sleep in the main menu and the loading scene, and wakes them in gameplay scenes. The
 * menu music is switched on or off to match. Each entry in the list is expected to carry a
 * component implementing IWakeUp, and that component receives the WakeUp or Sleep call.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeepLiveLevelThings : SingletonBehaviour<KeepLiveLevelThings> {


	public AudioSource mainMenuSound;

	public List<GameObject> ThingsToManage = new List<GameObject>();

	IWakeUp elemntAtHand;

	/// <summary>
	/// Static, so it is shared by all copies: only the first copy created survives, and later
	/// copies destroy themselves in Awake.
	/// </summary>
	static bool objectCreated = false;
	
	void Awake() {
		if (!objectCreated) {
			objectCreated = true;
			DontDestroyOnLoad (gameObject);
			// Applies the sleep or wake state for the scene that is already open when this object
			// is created.
			OnLevelWasLoaded(0);
		}
		else {
			DestroyImmediate(gameObject);
		}
	}

	void OnLevelWasLoaded(int i)
	{
		// The main menu is checked first; any scene that is neither the menu nor the loading scene
		// counts as a gameplay level.
		if(LevelsManager.IsInMainMenu)
		{
			SleepForLevel();
		}
		else if(Application.loadedLevelName == "loadingScene")
		{
			SleepForLoadingLevel();
		}
		else
		{
			WakeUpForLevel();
		}
	}

	public void WakeUpForLevel()
	{


		foreach(GameObject G in ThingsToManage)
		{
			elemntAtHand = (IWakeUp)G.GetComponent(typeof(IWakeUp));
			elemntAtHand.WakeUp();
		}

		mainMenuSound.gameObject.SetActive(false);
	}

	public void SleepForLoadingLevel()
	{
		
		
		foreach(GameObject G in ThingsToManage)
		{
			elemntAtHand = (IWakeUp)G.GetComponent(typeof(IWakeUp));
			elemntAtHand.Sleep();
		}
		
		mainMenuSound.gameObject.SetActive(true);

	}
	public void SleepForLevel()
	{
		
		
		foreach(GameObject G in ThingsToManage)
		{
			elemntAtHand = (IWakeUp)G.GetComponent(typeof(IWakeUp));
			elemntAtHand.Sleep();
		}
		
		mainMenuSound.gameObject.SetActive(true);

	}


}

using UnityEngine;

public class AdManager : MonoBehaviour {
	
	void OnLevelWasLoaded()
	{
		// The full-screen request is made only on returning to the main menu with summary true, not
		// bought, and AdvertRandom.value true.
		if(Application.loadedLevelName == LevelsManager.MainMenuName && PlayerSettings.summary == true && !GameSettings.IsPaidUser && AdvertRandom.value)
		{
			PlayHavenManager.Instance.ContentRequest("fullscreen_start");
		}
	}
	
}

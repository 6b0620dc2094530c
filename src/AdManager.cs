using UnityEngine;

public class AdManager : MonoBehaviour {
	
	void OnLevelWasLoaded()
	{
		// The full-screen request is made only on returning to mainMenu with summary true, not
		// bought, and AdvertRandom.value true.
		if(Application.loadedLevelName == "mainMenu" && PlayerSettings.summary == true && PlayerSettings.isBuyed == 0 && AdvertRandom.value)
		{
			PlayHavenManager.Instance.ContentRequest("fullscreen_start");
		}
	}
	
}

using UnityEngine;

/// <summary>
/// Game service achievemets.
/// </summary>
public class GameServiceAchievments : MenuButtonSWRVE {

	private bool done = false;

	/// <summary>
	/// Raises the touch event
	/// </summary>
	public override void OnTouch()
	{
		Debug.Log("Show Achievments");
		
		// These fields are assigned before base.OnTouch, which is called last, so the base call
		// sees this button's values.
		UIEventSufix 			= EventTrackManager.UiInterfaceSufix.Clicked;
		pure_payload 			= PayloadsAssembler.From_Params(PayloadsType.CURRENT_LEVEL);
		SWRVE_NamedEvent 		= "achievements";
		
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.showAchievements();
		}
		else
		{
			// Skipped while a sign-in is in progress, so repeated taps do not start a second one.
			if(!SingletonBehaviour<GameServiceMgr>.instance.authenticating)
				SingletonBehaviour<GameServiceMgr>.instance.Authenticate();
		}
		
		base.OnTouch();
	}
	
	/// <summary>
	/// The update method.
	/// </summary>
	void Update(){
		
		//if current camara is the achievements menu.
		if(SingletonBehaviour<MainMenuCameraManager>.instance.current_MenuCamera_id == 11)
		{
			if(!done)
			{
				// Indices 0 to 21 inclusive, so ListOfAchievements must hold at least 22 entries.
				// done makes this sync run once per component.
				for (int i = 0; i <= 21; i++)
				{
					if(Achievements.ListOfAchievements[i].have)
					{
						PlayGameServices.unlockAchievement(Achievements.ListOfAchievements[i].GoogleHash, true);
					}
					
					if(i == 21)
					{
						done = true;
					}
				}
			}
			
		}	
	}
}

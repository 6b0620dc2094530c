/*
 * Handles a menu button that, when touched, tags the click with the current-level payload and a
 * named event for its leaderboard type. If the player is signed in, it opens the matching all-time
 * Google Play Games leaderboard. Otherwise it starts sign-in through GameServiceMgr, unless a
 * sign-in is already running.
 */
using UnityEngine;

/// <summary>
/// Game service leaderboards.
/// </summary>
public class GameServiceLeaderboards : MenuButtonSWRVE {
	
	/// <summary>
	/// The type.
	/// </summary>
	public LeaderboardsType type = LeaderboardsType.SCORE;
	
	/// <summary>
	/// Leaderboards types.
	/// </summary>
	public enum LeaderboardsType
	{
		SPEED,
		SCORE
	}

	/// <summary>
	/// Raises the touch event.
	/// </summary>
	public override void OnTouch()
	{
		UIEventSufix 			= EventTrackManager.UiInterfaceSufix.Clicked;
		pure_payload 			= PayloadsAssembler.From_Params(PayloadsType.CURRENT_LEVEL);
		Debug.Log("Show Leaderboard");
		
		// The enum has only SCORE and SPEED, so one of these two branches always runs.
		if(type == LeaderboardsType.SCORE)
		{
			SWRVE_NamedEvent 		= "leaderboards.score";
			
			if(PlayGameServices.isSignedIn())
			{
				PlayGameServices.showLeaderboard( PluginsConfiguration.gpgLeaderboards[LeaderboardsType.SCORE], GPGLeaderboardTimeScope.AllTime);
			}
			else
			 {
				if(!SingletonBehaviour<GameServiceMgr>.instance.authenticating)
					SingletonBehaviour<GameServiceMgr>.instance.Authenticate();
			}
		}
		else if(type == LeaderboardsType.SPEED)
		{
			SWRVE_NamedEvent 		= "leaderboards.speed";
			
			if(PlayGameServices.isSignedIn())
			{
				PlayGameServices.showLeaderboard(PluginsConfiguration.gpgLeaderboards[LeaderboardsType.SPEED], GPGLeaderboardTimeScope.AllTime);
			}
			else
			{
				if(!SingletonBehaviour<GameServiceMgr>.instance.authenticating)
					SingletonBehaviour<GameServiceMgr>.instance.Authenticate();
			}
		}
		
		// This runs after the branches, so the event name chosen by type is already set.
		base.OnTouch();
	}
}

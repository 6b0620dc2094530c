/*
 * Touching opens the all-time Google Play Games leaderboard.
 */
using UnityEngine;

public class SpeedLEader : MenuButton 
{	
	override public void OnTouch()
	{
		Debug.Log("Show Leaderboard");
		PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.AllTime);
	}
}

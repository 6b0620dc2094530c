/*
 * Respawns the player, spends one health point, reports the repair and then resumes play.
 */
using UnityEngine;

public class RepairByHealthPacks : MenuButton 
{
	public override void OnTouch ()
	{
		PlayerManager.instance.Respawn();

		GameSettings.health--;

		EventTrackManager.instance.RepairAfterRoadblock();

		GuiManager.instance.ContinueGameplay();
	}
}

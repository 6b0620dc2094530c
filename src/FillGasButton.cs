using UnityEngine;

public class FillGasButton : MenuButton {
	public bool free = false;
	public GameObject previousMenu;
	public static bool first_free_gas = false;

	void Get(){
		GameSettings.BuyGas ();
		if (SingletonBehaviour<GuiManager>.instance) {
			SingletonBehaviour<GuiManager>.instance.ContinueGameplay();
		}
	}

	public override void OnTouch ()
	{
		// The first free refill comes before both the free flag and the price check, and is used up.
		if (first_free_gas) {
			first_free_gas = false;
			EventTrackManager.instance.GetFirstFreeGas();
			Get();
			return;
		} 
			
		if (free) {
			Get();
			return;
		}
		
		// Costs 500 gold. If there is not enough, the need-more-gold window opens with
		// previousMenu to return to.
		if (GameSettings.Cash >= 500) {
			Get ();
			GameSettings.Cash -= 500;
			EventTrackManager.instance.BuyGas();
		} else {
			SingletonBehaviour<GuiManager>.instance.OpenWindow(SingletonBehaviour<GuiManager>.instance.needMoreGold,previousMenu);
		}
	}
}

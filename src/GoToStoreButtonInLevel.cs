using UnityEngine;

/// <summary>
/// In-level button that opens a store window through GuiManager and passes previousMenu as the
/// window to go back to; types other than GOLD and HP do nothing.
/// </summary>
public class GoToStoreButtonInLevel : MenuButton {

	public GoToStoreButtonInLevel_Type type;
	public GameObject previousMenu;
	
	public override void OnTouch () {
		
		// GOLD opens the gold store; HP opens the health store.
		if (type == GoToStoreButtonInLevel_Type.GOLD) {
			SingletonBehaviour<GuiManager>.instance.OpenWindow(SingletonBehaviour<GuiManager>.instance.moreGold, previousMenu);
		}

		if (type == GoToStoreButtonInLevel_Type.HP) {
			
			SingletonBehaviour<GuiManager>.instance.OpenWindow(SingletonBehaviour<GuiManager>.instance.moreHealth, previousMenu);
		}
	}
}

using UnityEngine;

/// <summary>
/// The buy panel of an ItemMenuButton: checkAndSet sells itemType for price cash and fills it to the
/// ability's capacity (FullNitroAdd, FullHealthPackAdd, and the run's nitro); with too little cash
/// it opens the need-more-gold window, which goes back to the window the panel is on.
/// </summary>
public class Buy : MonoBehaviour
{
    public int price;
    public itemTypes itemType;

    public void checkAndSet()
    {
        if (GameSettings.Cash < price)
        {
            SingletonBehaviour<GuiManager>.instance.OpenWindow(SingletonBehaviour<GuiManager>.instance.needMoreGold, SingletonBehaviour<GuiManager>.instance.currentPanel);
            return;
        }
        GameSettings.Cash -= price;
        if (itemType == itemTypes.Nitro)
        {
            FullNitroAdd.instance.addFullNitro();
            // The run keeps its own nitro store, which PlayerManager.Save writes back to settings.
            SingletonBehaviour<PlayerManager>.instance.Nitro.addNitro(GameSettings.nitro);
        }
        else
        {
            FullHealthPackAdd.instance.addFullHealthPack();
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateBoost();
        }
        GameSettings.Save();
        SingletonBehaviour<EventTrackManager>.instance.BuyPowerup(itemType.ToString().ToLower(), false);
    }
}

/*
 * Store button that acts on its pack type. BOOST refills nitro to the ability maximum for 500
 * cash, and SHIELD adds one shield for 1000 cash while shields are under 100. The other types open
 * a MorePacks window. Purchases record "success" or "failure" in pure_payload before base.OnTouch
 * runs at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPack : MenuButtonSWRVE {
    public PackTypeForCoins type;

    override public void OnTouch()
    {
       
            switch (type)
            {
                case PackTypeForCoins.BOOST:
                // A fresh payload is made on each touch; if nitro is already at the maximum, no
                // status is added.
                pure_payload = new Dictionary<string, string>();
            if (GameSettings.nitro < GameSettings.abilities[1].currentVal())
            {
                if (GameSettings.Cash >= 500)
                {
                    // The purchase fills nitro to the maximum rather than adding one, so 1 of 3
                    // becomes 3 for 500.
                    GameSettings.nitro = GameSettings.abilities[1].currentVal();
                    GameSettings.Cash -= 500;
                    GameSettings.Save();
                    pure_payload.Add("status", "success");

                    SingletonBehaviour<EventTrackManager>.instance.BuyPowerup("nitro", false);

                }
                else
                {
                    pure_payload.Add("status", "failure");
                    MainMenuControler.instance.NeedMoreCash("add_nitro_clicked");
                }

                
            }
                 
        
                break;
            case PackTypeForCoins.GOOLD:

                MorePacks.ShowMoreGold(null);
                

                break;
            case PackTypeForCoins.HEALTH:
                MorePacks.ShowMoreHealth(null);

                break;
            case PackTypeForCoins.BOOSTER_PACKS:
                MorePacks.ShowBoosterPacks(null);

                break;
            case PackTypeForCoins.SMARTEST_DEALS:
                MorePacks.ShowSmartestDeals(null);

                break;
            case PackTypeForCoins.SHIELD:
                pure_payload = new Dictionary<string, string>();
                // Shields are bought one at a time, up to 100.
                if (GameSettings.shield < 100)
                {

                    if (GameSettings.Cash >= 1000)
                    {
                        GameSettings.shield += 1;
                        GameSettings.Cash -= 1000;
                        GameSettings.Save();
                        pure_payload.Add("status", "success");
                        
                        SingletonBehaviour<EventTrackManager>.instance.BuyPowerup("shield", false);

                    }
                    else
                    {
                        pure_payload.Add("status", "failure");
                        MainMenuControler.instance.NeedMoreCash("add_shield_clicked");
                    }


                }


                break;

            }
            base.OnTouch();
        
	}
}

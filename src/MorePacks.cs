/*
 * Opens one of several stores through static calls. Each Show method records the open store in
 * static flags and opens it through the main menu camera, or through GuiManager windows inside a
 * level. It then reports a store name to EventTrackManager. The component also subscribes to menu
 * show and hide events and takes its menu id from the nearest MenuCamera, which Show and Hide
 * compare with the event id.
 */
using UnityEngine;
using Stuff;

public class MorePacks : SingletonBehaviour<MorePacks>
{
    public int id = 0;

    public enum StoreType { HEALTH, GOLD, BOOSTER_PACKS, SMARTEST_DEALS };

    public GameObject MoreGold;

    public GameObject MoreHealth;

    public GameObject MoreSmartestDeals;

    public StoreList goldList;

    public ChangeMenu_ByActive[] back;

    /// <summary>
    /// TurnOnStore sets exactly one of these four static flags to true and the other three to
    /// false.
    /// </summary>
    public static bool ShopGoldOn = false;

    public static bool ShopHealthOn = false;

    public static bool MoreBoosterPacksOn = false;

    public static bool MoreSmartestDealsOn = false;

    MorePacks()
        : base()
    {
    }


    /// <summary>
    /// In the main menu, booster packs go through BoosterPacks. Every other type switches to the
    /// Stores camera, and only the matching panel is left active. In a level, only GOLD and HEALTH
    /// open a window, and previousMenu is used only there. The other two types just set their
    /// flags.
    /// </summary>
    static void TurnOnStore(StoreType type, GameObject previousMenu)
    {
        ShopGoldOn = type == StoreType.GOLD;
        ShopHealthOn = type == StoreType.HEALTH;
        MoreBoosterPacksOn = type == StoreType.BOOSTER_PACKS;
        MoreSmartestDealsOn = type == StoreType.SMARTEST_DEALS;

        if (LevelsManager.IsInMainMenu)
        {
            if (MoreBoosterPacksOn)
            {
                MainMenuControler.instance.BoosterPacks();
            }
            else
            {
                MainMenuControler.instance.ChangeMenuCamera(MainMenuControler.instance.Stores.id, false);
            }
            // These static calls reach the panels through instance, so they need a live MorePacks
            // object.
            instance.MoreGold.SetActive(ShopGoldOn);
            instance.MoreHealth.SetActive(ShopHealthOn);
            instance.MoreSmartestDeals.SetActive(MoreSmartestDealsOn);
        }
        else
        {
            switch (type)
            {
                case StoreType.GOLD:
                    GuiManager.instance.OpenWindow(GuiManager.instance.moreGold, previousMenu);
                    break;
                case StoreType.HEALTH:
                    GuiManager.instance.OpenWindow(GuiManager.instance.moreHealth, previousMenu);
                    break;
            }
        }
    }

    public static void ShowMoreGold(GameObject previousMenu)
    {
        TurnOnStore(StoreType.GOLD, previousMenu);
        SingletonBehaviour<EventTrackManager>.instance.EnterToStore("gold_store");
    }

    public static void ShowMoreHealth(GameObject previousMenu)
    {
        TurnOnStore(StoreType.HEALTH, previousMenu);
        SingletonBehaviour<EventTrackManager>.instance.EnterToStore("health_store");
    }

    public static void ShowBoosterPacks(GameObject previousMenu)
    {
        TurnOnStore(StoreType.BOOSTER_PACKS, previousMenu);
        SingletonBehaviour<EventTrackManager>.instance.EnterToStore("booster_packs");
    }

    public static void ShowSmartestDeals(GameObject previousMenu)
    {
        TurnOnStore(StoreType.SMARTEST_DEALS, previousMenu);
        SingletonBehaviour<EventTrackManager>.instance.EnterToStore("smartest_deals");
    }

    /// <summary>
    /// Uses a MenuCamera on this object if there is one. Otherwise it walks up the parents and
    /// takes the first one found. If none is found, id keeps its current value.
    /// </summary>
    protected void GetIdFromCamera()
    {
        if (GetComponent<MenuCamera>())
        {
            id = GetComponent<MenuCamera>().id;
            return;
        }
        Transform parent = transform;
        while (true)
        {
            if (parent.parent)
            {
                parent = parent.parent;
            }
            else
            {
                break;
            }
            if (parent.GetComponent<MenuCamera>())
            {
                id = parent.GetComponent<MenuCamera>().id;
                return;
            }
        }
    }

    void Show(int _id)
    {
        if (id == _id)
        {

        }
    }

    void Hide(int _id)
    {
        if (id == _id)
        {

        }
    }


    void Awake()
    {
        _Menu_LeveL_EventDispatcher.ShowHandler += Show;
        _Menu_LeveL_EventDispatcher.HideHandler += Hide;
        // With no main menu controller there is no menu camera to look up, so id gets -1000
        // instead.
        if (MainMenuControler.instance)
        {
            GetIdFromCamera();
        }
        else
        {
            id = -1000;
        }
    }

    /// <summary>
    /// Awake subscribed Show and Hide, so they are removed here to stop calls on a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        _Menu_LeveL_EventDispatcher.ShowHandler -= Show;
        _Menu_LeveL_EventDispatcher.HideHandler -= Hide;
    }
}

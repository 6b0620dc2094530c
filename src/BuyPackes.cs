using UnityEngine;

/// <summary>
/// Opens the store of packs for the item last asked for (type, set by FullNitroBuyButton and
/// FullHealthBuyButton): the health store for Health, the gold store for the rest.
/// </summary>
public class BuyPackes : MenuButton
{
    public itemTypes type;
    public GameObject previousMenu;

    public override void OnTouch()
    {
        if (type == itemTypes.Health)
            MorePacks.ShowMoreHealth(previousMenu);
        else
            MorePacks.ShowMoreGold(previousMenu);
    }
}

/// <summary>
/// What a GetPack button does: BOOST and SHIELD buy with cash, the others open a store screen.
/// Unity stores the chosen value by its index, so keep these values in order.
/// </summary>
public enum PackTypeForCoins
{
    BOOST,
    BOOSTER_PACKS,
    GOOLD,
    HEALTH,
    SHIELD,
    SMARTEST_DEALS
}

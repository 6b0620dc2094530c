/// <summary>
/// The in-level store a GoToStoreButtonInLevel opens: GOLD (value 0) the gold store, HP the health
/// store.
/// </summary>
public enum GoToStoreButtonInLevel_Type
{
    GOLD,
    HP
}

using System.Collections.Generic;

/// <summary>
/// Builds the payloads EventTrackManager sends along with an event.
/// </summary>
public class PayloadsAssembler
{
    /// <summary>
    /// One entry per type, keyed by the type's name in lower case, e.g. RETURNING_USER gives
    /// "returning_user" = "True" from the second session on.
    /// </summary>
    public static Dictionary<string, string> From_Params(params PayloadsType[] types)
    {
        Dictionary<string, string> payload = new Dictionary<string, string>();
        foreach (PayloadsType type in types)
            payload[type.ToString().ToLower()] = ValueOf(type);
        return payload;
    }

    public static Dictionary<string, string> SimplePayload(string key, string value)
    {
        Dictionary<string, string> payload = new Dictionary<string, string>();
        payload.Add(key, value);
        return payload;
    }

    private static string ValueOf(PayloadsType type)
    {
        switch (type)
        {
            case PayloadsType.CURRENT_LEVEL:
                return LevelsManager.currentLevelNumber.ToString();
            case PayloadsType.LAST_BOUGHT_ITEM:
                return ShopController.instance.last_bought_item;
            case PayloadsType.LEVEL_RESTARTED:
                return LevelsManager.Replay.ToString();
            default:
                return (GameSettings.Number_of_sessions > 1).ToString();
        }
    }
}

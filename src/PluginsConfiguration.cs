/*
 * Static configuration for third-party plugins. It holds the app version read from
 * GlobalProperties, AdColony app and zone IDs keyed by reward name, and Chartboost, Flurry and
 * Upsight credentials split by platform. It also maps Google Play Games leaderboard IDs to
 * leaderboard types.
 */
using System.Collections.Generic;
using gpg;

public class PluginsConfiguration
{
    /// <summary>
    /// This is a property, not a field, so each read goes to the GlobalProperties singleton. That
    /// instance must therefore be available whenever the version is read.
    /// </summary>
    public static string applicationVersion { get { return SingletonBehaviour<GlobalProperties>.instance.AppVersion; } }

    /// <summary>
    /// readonly only blocks reassignment of these fields; the two dictionaries below can still have
    /// entries added or removed at run time.
    /// </summary>
    public static readonly string adColonyAppID = "YOUR_ADCOLONY_APP_ID";

    /// <summary>
    /// Zone IDs are looked up by reward name. Reading the indexer with a name not listed here, such
    /// as a misspelled key, throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<string, string> adColonyZones = new Dictionary<string, string>
                                                                 {
                                                                     {"healthPack", "YOUR_ADCOLONY_ZONE_ID_HEALTHPACK"},
                                                                     {"fuelUp", "YOUR_ADCOLONY_ZONE_ID_FUELUP"},
                                                                     {"cash", "YOUR_ADCOLONY_ZONE_ID_CASH"},
                                                                     {"nitro", "YOUR_ADCOLONY_ZONE_ID_NITRO"},
                                                                     {"shield", "YOUR_ADCOLONY_ZONE_ID_SHIELD"},
                                                                     {"test", "YOUR_ADCOLONY_ZONE_ID_TEST"}
                                                                 };

    //Chart boost app id & signature.
    public static readonly string chartBoostIOSAppId = "YOUR_CHARTBOOST_IOS_APP_ID";
    /// <summary>
    /// Each platform uses its own ID and signature as a pair, so the iOS and Android values must be
    /// read together.
    /// </summary>
    public static readonly string chartBoostIOSAppSig = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
    public static readonly string chartBoostAndroidAppId = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    public static readonly string chartBoostAndroidAppSig = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";

    //Flurry app keys.
    public static readonly string flurryAppIDAndroid = "YOUR_FLURRY_ANDROID_API_KEY";
    public static readonly string flurryAppIDiOS = "YOUR_FLURRY_IOS_API_KEY";

    //Upsight keys.
    public static readonly string upsightTokenAndroid = "YOUR_UPSIGHT_ANDROID_TOKEN";
    public static readonly string upsightSecretAndroid = "YOUR_UPSIGHT_ANDROID_SECRET";
    public static readonly string upsightTokeniOS = "YOUR_UPSIGHT_IOS_TOKEN";
    public static readonly string upsightSecretiOS = "YOUR_UPSIGHT_IOS_SECRET";

    /// <summary>
    /// Only SCORE and SPEED have entries. Indexing with any other LeaderboardsType value throws
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<GameServiceLeaderboards.LeaderboardsType, string> gpgLeaderboards = new Dictionary<GameServiceLeaderboards.LeaderboardsType, string>
                                                                                                     {
                                                                                                         {GameServiceLeaderboards.LeaderboardsType.SCORE, "YOUR_GPG_LEADERBOARD_ID_SCORE"},
                                                                                                         {GameServiceLeaderboards.LeaderboardsType.SPEED, "YOUR_GPG_LEADERBOARD_ID_SPEED"}
                                                                                                     };
}

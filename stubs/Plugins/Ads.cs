// Stand-ins of the ad SDKs: AdColony (rewarded video zones), RevMob (fullscreen ads), PlayHaven
// (content requests) and Chartboost (Android). Reaches no network: each call is logged to the
// class's Sent list. No AdColony video is available unless a test or the start calls
// AdColony.SetVideoAvailable.
using System.Collections.Generic;

public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
public delegate void V4VCResultDelegate(bool success, string name, int amount);
public delegate void VideoFinishedDelegate(bool adWasShown);

public class AdColony
{
    public static readonly List<string> Sent = new List<string>();

    public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static V4VCResultDelegate OnV4VCResult;
    public static VideoFinishedDelegate OnVideoFinished;

    private static readonly Dictionary<string, bool> available = new Dictionary<string, bool>();
    private static readonly Dictionary<string, string> rewardNames = new Dictionary<string, string>();
    private static readonly Dictionary<string, int> rewardAmounts = new Dictionary<string, int>();

    /// <summary>
    /// Test/start control: makes a zone's video available or not (default: none is). rewardName and
    /// rewardAmount, when a name is given, are what OnV4VCResult reports after the zone's video;
    /// without one the zone keeps its earlier reward, or reports its zone id and 1.
    /// Raises OnAdAvailabilityChange when the availability changes.
    /// </summary>
    public static void SetVideoAvailable(string zoneId, bool isAvailable, string rewardName = null, int rewardAmount = 1)
    {
        if (rewardName != null)
        {
            rewardNames[zoneId] = rewardName;
            rewardAmounts[zoneId] = rewardAmount;
        }
        bool was = IsV4VCAvailable(zoneId);
        available[zoneId] = isAvailable;
        if (was != isAvailable && OnAdAvailabilityChange != null)
            OnAdAvailabilityChange(isAvailable, zoneId);
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        StandInLog.Record(Sent, "[AdColony] configure " + appVersion + " " + appId + " zones " + string.Join(",", zoneIds));
        foreach (string zone in zoneIds)
        {
            if (IsV4VCAvailable(zone) && OnAdAvailabilityChange != null)
                OnAdAvailabilityChange(true, zone);
        }
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        bool isAvailable;
        return zoneId != null && available.TryGetValue(zoneId, out isAvailable) && isAvailable;
    }

    /// <summary>
    /// On an available zone: logs, then reports the video finished and its reward (success). On
    /// any other zone: returns false and reports nothing.
    /// </summary>
    public static bool ShowV4VC(bool popupConfirmation, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
        {
            StandInLog.Record(Sent, "[AdColony] show " + zoneId + " not available");
            return false;
        }
        string name;
        int amount;
        if (!rewardNames.TryGetValue(zoneId, out name))
            name = zoneId;
        if (!rewardAmounts.TryGetValue(zoneId, out amount))
            amount = 1;
        StandInLog.Record(Sent, "[AdColony] show " + zoneId + " reward " + name + " x" + amount);
        if (OnVideoFinished != null)
            OnVideoFinished(true);
        if (OnV4VCResult != null)
            OnV4VCResult(true, name, amount);
        return true;
    }
}

public class RevMob
{
    public static readonly List<string> Sent = new List<string>();

    public static RevMob Start(Dictionary<string, string> appIds, string listenerName)
    {
        StandInLog.Record(Sent, "[RevMob] start " + StandInLog.Format(appIds) + " listener " + listenerName);
        return new RevMob();
    }

    public void ShowFullscreen()
    {
        StandInLog.Record(Sent, "[RevMob] show fullscreen");
    }
}

public class PlayHavenManager
{
    public static readonly List<string> Sent = new List<string>();

    private static PlayHavenManager instance;

    /// <summary>Created on first use.</summary>
    public static PlayHavenManager Instance
    {
        get
        {
            if (instance == null)
                instance = new PlayHavenManager();
            return instance;
        }
    }

    public void ContentRequest(string placement)
    {
        StandInLog.Record(Sent, "[PlayHaven] content request " + placement);
    }
}

public class ChartboostAndroid
{
    public static readonly List<string> Sent = new List<string>();

    public static void init(string appId, string appSignature, bool option)
    {
        StandInLog.Record(Sent, "[Chartboost] init " + appId + " " + option);
    }

    public static void cacheMoreApps()
    {
        StandInLog.Record(Sent, "[Chartboost] cache more apps");
    }
}

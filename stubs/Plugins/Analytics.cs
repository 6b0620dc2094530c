// Stand-ins of the analytics SDKs: Flurry (Android, with its banner placement), Swrve (component,
// SDK, attribute/currency helpers, IAP reward list), Leanplum and MAT. Reaches no network: every
// event is logged to the SDK's Sent list (FlurryAndroid.Sent, SwrveSDK.Sent, Leanplum.Sent,
// MATBinding.Sent) and to the engine log.
using System.Collections.Generic;
using UnityEngine;

public enum FlurryAdPlacement
{
    FLURRY_AD_BANNER_BOTTOM
}

public class FlurryAndroid
{
    public static readonly List<string> Sent = new List<string>();

    public static void onStartSession(string apiKey, bool option1, bool option2)
    {
        StandInLog.Record(Sent, "[Flurry] start session " + apiKey);
    }

    public static void logEvent(string eventName)
    {
        StandInLog.Record(Sent, "[Flurry] event " + eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        StandInLog.Record(Sent, "[Flurry] event " + eventName + " " + StandInLog.Format(parameters));
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        StandInLog.Record(Sent, "[Flurry] event " + eventName + " " + StandInLog.Format(parameters) + (isTimed ? " timed" : ""));
    }

    public static void endTimedEvent(string eventName)
    {
        StandInLog.Record(Sent, "[Flurry] end timed event " + eventName);
    }

    public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout)
    {
        StandInLog.Record(Sent, "[Flurry] display ad " + adSpace + " " + placement);
    }

    public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement)
    {
        StandInLog.Record(Sent, "[Flurry] fetch ads " + adSpace + " " + placement);
    }
}

/// <summary>Holder of the Swrve SDK; a plain object created on first use.</summary>
public class SwrveComponent
{
    private static SwrveComponent instance;

    public SwrveSDK SDK = new SwrveSDK();

    public static SwrveComponent Instance
    {
        get
        {
            if (instance == null)
                instance = new SwrveComponent();
            return instance;
        }
    }
}

public class SwrveSDK
{
    public static readonly List<string> Sent = new List<string>();

    /// <summary>True once the SDK object exists.</summary>
    public bool Initialised { get; private set; }

    /// <summary>
    /// Sets Initialised as soon as the object is constructed, with no Init call; in the Swrve SDK
    /// it becomes true only once Init has run.
    /// </summary>
    public SwrveSDK()
    {
        Initialised = true;
    }

    public void NamedEvent(string name)
    {
        StandInLog.Record(Sent, "[Swrve] event " + name);
    }

    public void NamedEvent(string name, Dictionary<string, string> payload)
    {
        StandInLog.Record(Sent, "[Swrve] event " + name + " " + StandInLog.Format(payload));
    }

    public void UserUpdate(Dictionary<string, string> attributes)
    {
        StandInLog.Record(Sent, "[Swrve] user update " + StandInLog.Format(attributes));
    }

    public void IapGooglePlay(string productId, double productPrice, string currency, string purchaseData, string dataSignature)
    {
        // Drops purchaseData and dataSignature, so no receipt is checked here; Swrve sends them on
        // so the purchase receipt can be validated.
        StandInLog.Record(Sent, "[Swrve] iap " + productId + " " + productPrice + " " + currency);
    }
}

/// <summary>Swrve helper that pushes the user's attributes and currencies; logs to SwrveSDK.Sent.</summary>
public class SWRVE_Attributes_Manager
{
    private static SWRVE_Attributes_Manager theInstance;

    public static SWRVE_Attributes_Manager instance
    {
        get
        {
            if (theInstance == null)
                theInstance = new SWRVE_Attributes_Manager();
            return theInstance;
        }
    }

    public void UpdateUserAttributes()
    {
        StandInLog.Record(SwrveSDK.Sent, "[Swrve] update user attributes");
    }

    public void UpdateUserCurrencies()
    {
        StandInLog.Record(SwrveSDK.Sent, "[Swrve] update user currencies");
    }
}

/// <summary>Swrve currency helper, a scene component (the game finds it as a singleton); logs to SwrveSDK.Sent.</summary>
public class SWRVE_Currencies : MonoBehaviour
{
    public void MysteryBox()
    {
        StandInLog.Record(SwrveSDK.Sent, "[Swrve] currency given MysteryBox");
    }
}

/// <summary>Swrve's list of the rewards an in-app product grants.</summary>
public class IapRewards
{
    private readonly Dictionary<string, int> items = new Dictionary<string, int>();

    public IapRewards()
    {
    }

    public void AddItem(string name, int amount)
    {
        int had;
        items.TryGetValue(name, out had);
        items[name] = had + amount;
    }
}

namespace LeanplumSDK
{
    public class Leanplum
    {
        public static readonly List<string> Sent = new List<string>();

        /// <summary>True from the start (the stand-in needs no session); a test may set it false.</summary>
        public static bool HasStarted { get; set; } = true;

        public static void Track(string eventName)
        {
            StandInLog.Record(Sent, "[Leanplum] track " + eventName);
        }

        public static void Track(string eventName, IDictionary<string, object> parameters)
        {
            StandInLog.Record(Sent, "[Leanplum] track " + eventName + " " + StandInLog.Format(parameters));
        }

        public static void TrackGooglePlayPurchase(string item, long priceMicros, string currencyCode, string purchaseData, string dataSignature, IDictionary<string, object> parameters)
        {
            StandInLog.Record(Sent, "[Leanplum] purchase " + item + " " + priceMicros + " " + currencyCode);
        }
    }
}

public struct MATItem
{
    public string attribute1;
    public string attribute2;
    public string attribute3;
    public string attribute4;
}

public class MATBinding
{
    public static readonly List<string> Sent = new List<string>();

    public static void MeasureActionWithEventItems(string eventName, MATItem[] items, int itemCount, string refId, double revenue, string currency, int transactionState, string receipt, string receiptSignature)
    {
        var itemText = new List<string>();
        for (int i = 0; items != null && i < itemCount && i < items.Length; i++)
            itemText.Add(items[i].attribute1 + "/" + items[i].attribute2 + "/" + items[i].attribute3 + "/" + items[i].attribute4);
        StandInLog.Record(Sent, "[MAT] action " + eventName + " items [" + string.Join(", ", itemText) + "] ref " + refId + " " + revenue + " " + currency);
    }
}

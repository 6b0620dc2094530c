// Stand-in of the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Reaches no network and answers UNPAID: billing is supported, the inventory
// holds no purchases and plain prices, and no purchase happens unless a test calls
// GoogleIABManager.StandInReportPurchase. Calls are logged to GoogleIAB.Sent.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased,
        Canceled,
        Refunded
    }

    public string productId;
    public string originalJson;
    public string signature;
    public GooglePurchaseState purchaseState;

    public override string ToString()
    {
        return productId + " " + purchaseState;
    }
}

public class GoogleSkuInfo
{
    public Dictionary<string, object> orginalJson;
    public string productId;
    public string price;
    public string priceCurrencyCode;
    public string priceAmountMicros;

    /// <summary>Reads productId, price, price_currency_code and price_amount_micros from the map.</summary>
    public GoogleSkuInfo(Dictionary<string, object> json)
    {
        orginalJson = json ?? new Dictionary<string, object>();
        productId = Read("productId");
        price = Read("price");
        priceCurrencyCode = Read("price_currency_code");
        priceAmountMicros = Read("price_amount_micros");
    }

    private string Read(string key)
    {
        object value;
        return orginalJson.TryGetValue(key, out value) && value != null ? value.ToString() : null;
    }
}

public class GoogleIAB
{
    public static readonly List<string> Sent = new List<string>();

    /// <summary>Purchases reported by a test and not consumed yet, by product id.</summary>
    internal static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

    public static void init(string publicKey)
    {
        StandInLog.Record(Sent, "[GoogleIAB] init");
        // Raises billingSupportedEvent before init returns and never raises
        // billingNotSupportedEvent; the Prime31 plugin answers later, after the Android billing
        // service replies, with either event.
        GoogleIABManager.RaiseBillingSupported();
    }

    public static void setAutoVerifySignatures(bool shouldVerify)
    {
        StandInLog.Record(Sent, "[GoogleIAB] auto verify signatures " + shouldVerify);
    }

    /// <summary>Answers with no purchases and one sku per id at $0.99 (990000 micros, USD).</summary>
    public static void queryInventory(string[] skus)
    {
        StandInLog.Record(Sent, "[GoogleIAB] query inventory " + string.Join(",", skus));
        var skuInfos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
        {
            skuInfos.Add(new GoogleSkuInfo(new Dictionary<string, object>
            {
                { "productId", sku },
                { "title", sku },
                { "type", "inapp" },
                { "price", "$0.99" },
                { "price_currency_code", "USD" },
                { "price_amount_micros", "990000" }
            }));
        }
        // The inventory handlers likewise run inside queryInventory, not on a later callback as
        // they do with the plugin.
        GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), skuInfos);
    }

    /// <summary>Succeeds only for a product a test reported purchased and not yet consumed.</summary>
    public static void consumeProduct(string productId)
    {
        GooglePurchase purchase;
        if (productId != null && owned.TryGetValue(productId, out purchase))
        {
            owned.Remove(productId);
            StandInLog.Record(Sent, "[GoogleIAB] consume " + productId);
            GoogleIABManager.RaiseConsumeSucceeded(purchase);
        }
        else
        {
            StandInLog.Record(Sent, "[GoogleIAB] consume " + productId + " failed: not owned");
            GoogleIABManager.RaiseConsumeFailed("item not owned (stand-in): " + productId);
        }
    }

    public static void consumeProducts(string[] productIds)
    {
        foreach (string productId in productIds)
            consumeProduct(productId);
    }
}

public class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning disable 0067 // never raised offline: billing is always supported and queries never fail
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<string> purchaseFailedEvent;
#pragma warning restore 0067

    private static int nextOrder = 1;

    /// <summary>
    /// Test control, the only way a purchase happens: marks productId purchased (owned until
    /// consumed) and raises purchaseSucceededEvent with a GooglePurchase in state Purchased.
    /// </summary>
    public static void StandInReportPurchase(string productId)
    {
        int order = nextOrder++;
        var purchase = new GooglePurchase
        {
            productId = productId,
            purchaseState = GooglePurchase.GooglePurchaseState.Purchased,
            originalJson = "{\"orderId\":\"stand-in-order-" + order + "\",\"productId\":\"" + productId + "\",\"purchaseState\":0,\"purchaseToken\":\"stand-in-token-" + order + "\"}",
            signature = "stand-in-signature"
        };
        GoogleIAB.owned[productId] = purchase;
        StandInLog.Record(GoogleIAB.Sent, "[GoogleIAB] purchase reported by test " + productId);
        if (purchaseSucceededEvent != null)
            purchaseSucceededEvent(purchase);
    }

    internal static void RaiseBillingSupported()
    {
        if (billingSupportedEvent != null)
            billingSupportedEvent();
    }

    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null)
            queryInventorySucceededEvent(purchases, skus);
    }

    internal static void RaiseConsumeSucceeded(GooglePurchase purchase)
    {
        if (consumePurchaseSucceededEvent != null)
            consumePurchaseSucceededEvent(purchase);
    }

    internal static void RaiseConsumeFailed(string error)
    {
        if (consumePurchaseFailedEvent != null)
            consumePurchaseFailedEvent(error);
    }
}

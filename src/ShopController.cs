/*
 * Runs Google Play billing as a scene-persistent singleton. Awake keeps only the first instance,
 * seeds skusArray from the shop dictionary, subscribes to the billing events and initializes
 * billing; Start then asks for the inventory. A successful query consumes owned purchases,
 * replaces skusArray with the store's list and pushes prices to registered shop buttons. A
 * successful purchase requests consumption and reports revenue to analytics, while a successful
 * consumption grants the item through Shop.OnConsumeMethods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShopController : SingletonBehaviour<ShopController>
{
	private delegate float FloatDelBool(bool _bool);
	private delegate float onPurchaceDelegate(bool _bool,float price ,System.Action del);
	public System.Action OnAnyPurchace;

	public bool debugMode = false;

	public bool forcePromotionAll = false;

	/// <summary>
	/// Static so it outlives scene loads; every later ShopController that wakes up sees it set and
	/// destroys itself.
	/// </summary>
	private static bool objectCreated = false;

	/// <summary>
	/// Cleared on each level load, so only buttons added after that load receive later price
	/// updates.
	/// </summary>
	public List<ShopButton> shopButtons = new List<ShopButton>();

    public List<GoogleSkuInfo> skusArray = new List<GoogleSkuInfo>();

	/// <summary>
	/// Persisted in PlayerPrefs under the same key, reading back "none" until a purchase has been
	/// recorded.
	/// </summary>
	public string last_bought_item{
		set{
			PlayerPrefs.SetString("last_bought_item",value);
		}
		get{
			return PlayerPrefs.GetString("last_bought_item","none");
		}
	}

	/// <summary>
	/// Returns priceAndroid when asked for a price; otherwise it invokes del and returns 0.
	/// </summary>
	public static float Price(bool _returnPrice,float priceAndroid,float priceIOS,System.Action del){
		if(_returnPrice == true){
			return(priceAndroid);
		}else{
			del();
			return(0f);
		}
	}

    /// <summary>
    /// Adds one entry per product id using the local title and dollar price with fixed currency and
    /// micros fields, so skusArray has entries before any store reply; a successful inventory query
    /// replaces the whole list.
    /// </summary>
    public void AddToSkuArray(Dictionary<string, Shop.ShopEntry> dictionary)
    {

        foreach (var inapp in dictionary.Keys)
        {
            Dictionary<string, object> internalDic;
            var iapmSKU = dictionary[inapp];
            internalDic = new Dictionary<string, object>
             {
                {"title", iapmSKU.title},
                {"price", iapmSKU.price.dolar},
                {"type", "inapp" },
                {"description", "_" },
                {"productId", inapp},
                {"price_currency_code", "NONE" },
                {"price_amount_micros", "0000000000" }
            };
            skusArray.Add(new GoogleSkuInfo(internalDic));
        }
    }

    void Awake()
    {
        // Only the first instance registers itself and subscribes to the billing events;
        // duplicates return before subscribing, so each handler is attached once.
        if (!objectCreated)
        {
            objectCreated = true;
            SingletonBehaviour<ShopController>.instance_ = this;
            DontDestroyOnLoad(gameObject);
            debugMode = SingletonBehaviour<DebugManager>.instance.shop_debug;

            AddToSkuArray(Shop.ShopDictionaries.shopDictionary_ForCurrentVersion);

        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccesful;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABpurchaseCompleteAwaitingVerificationEvent;

        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += GoogleIABconsumePurchaseFailedEvent;

        GoogleIABManager.billingSupportedEvent += GoogleIABillingSupported;
        GoogleIABManager.billingNotSupportedEvent += GoogleIABillingNotSupported;

        GoogleIABManager.queryInventorySucceededEvent += GoogleIABQueryInventorySucceed;
        GoogleIABManager.queryInventoryFailedEvent += GoogleIABQueryInventoryFailed;
       
        GoogleIAB.setAutoVerifySignatures(true);
        
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    void Start()
    {
        // Queries every product id of the current shop dictionary; the result arrives through the
        // inventory succeeded or failed events.
        GoogleIAB.queryInventory(Shop.ShopDictionaries.shopDictionary_ForCurrentVersion.Keys.ToArray());
        
    }

    void GoogleIABillingSupported()
    {
        Debug.Log("GoogleIAB: Billing supported");
    }

    void GoogleIABillingNotSupported(string error)
    {
        Debug.Log("GoogleIAB: Billing not supported => " + error);
    }

    void GoogleIABQueryInventorySucceed(List<GooglePurchase> googlePurchase, List<GoogleSkuInfo> googleSkuInfo)
    {
        Debug.Log("GoogleIAB: Query inventory succeed");
        Debug.Log("Pruchases: " + googlePurchase.Count + " Skuses: " + googleSkuInfo.Count);

        // Purchases still in the Purchased state are consumed here, and each consumption success
        // is granted in ConsumePurchaseSucceeded; with two purchases of which one is Purchased,
        // only that one id is sent.
        if (googlePurchase.Count > 0)
        {
            List<string> unconsumedProds = new List<string>();
            foreach (var i in googlePurchase)
            {
                if (i.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                    unconsumedProds.Add(i.productId);
            }
            if (unconsumedProds.Count > 0)
            {
                GoogleIAB.consumeProducts(unconsumedProds.ToArray());
            }
        }

        skusArray = googleSkuInfo;
        UpdatePrices();
    }

    void GoogleIABQueryInventoryFailed(string error)
    {
        Debug.Log("GoogleIAB: Query inventory failed => " + error);
    }

    void GoogleIABconsumePurchaseFailedEvent(string error)
    {
        Debug.Log("GoogleIAB: Consume error: " + error);
    }

    void GoogleIABpurchaseCompleteAwaitingVerificationEvent(string info, string token)
    {
        Debug.Log("GoogleIABpurchaseCompleteAwaitingVerificationEvent");
        Debug.Log(info);
        Debug.Log(token);
    }

    /// <summary>
    /// Granting happens only here, after the store confirms consumption, not in PurchaseSuccesful.
    /// </summary>
    void ConsumePurchaseSucceeded(GooglePurchase trans)
    {
        Debug.Log("Consume succeeded " + trans.productId);

        Shop.OnConsumeMethods.Consume(trans.productId);
    }

    void PurchaseFailed(string error)
    {
        Debug.Log("Purchase failed: " + error);
    }

    void PurchaseSuccesful(GooglePurchase trans)
    {
        var productId = trans.productId;
        last_bought_item = productId;


        Debug.Log("Bought: " + trans.productId);
        // Consumption is requested first, so the item is granted through ConsumePurchaseSucceeded
        // even when the revenue reporting below returns early.
        GoogleIAB.consumeProduct(trans.productId);

        GoogleSkuInfo skuInfo = skusArray.Find(sku => sku.productId == productId);

        // Starts from the dictionary's dollar price in USD; the store's micros value, when
        // present, takes over.
        var priceCurrency = "USD";
        double priceAmount = Shop.ShopDictionaries.shopDictionary_ForCurrentVersion[productId].price.dolar_d;
        if (skuInfo.orginalJson.ContainsKey("price_amount_micros"))
        {
            var jsonDouble = skuInfo.orginalJson["price_amount_micros"].ToString();
            // Micros carry six implied decimals, so inserting a point six digits from the end
            // turns "1990000" into "1.990000", which parses as 1.99.
            jsonDouble = skuInfo.orginalJson["price_amount_micros"].ToString().Insert(jsonDouble.Length - 6, ".");
            if (double.TryParse(jsonDouble, out priceAmount))
            {
                priceCurrency = skuInfo.priceCurrencyCode;
            }
            priceCurrency = skuInfo.priceCurrencyCode;
        }

		var receiptSWRVE = trans.originalJson.ToString();
		// Receipts shorter than five characters end the method here, skipping every revenue report
		// below.
		if(receiptSWRVE.Length < 5)
		{
			return;
		}

		// Revenue goes to Swrve and the purchase event only when both debug switches allow it.
		if (DebugManager.SWRVE_ON && SingletonBehaviour<DebugManager>.instance.sending_to_swrve_revenueInfo) 
		{
			SwrveComponent.Instance.SDK.IapGooglePlay(productId, priceAmount, priceCurrency, receiptSWRVE, trans.signature);
			SingletonBehaviour<EventTrackManager>.instance.CompletePurchase (productId);
		}

		var s = skuInfo.orginalJson["price_amount_micros"].ToString();
		
		s = skuInfo.orginalJson["price_amount_micros"].ToString().Insert(s.Length - 6, ".");
		
		// Recomputes the amount from the micros for MAT; a failed parse sets priceAmount to 0,
		// since TryParse writes its default on failure.
		double.TryParse(s,out priceAmount);
        MATItem[] items = new MATItem[1];
        items[0].attribute1 = trans.productId;
        items[0].attribute2 = "1";
        items[0].attribute3 = skuInfo.price;
        items[0].attribute4 = skuInfo.priceAmountMicros;
        MATBinding.MeasureActionWithEventItems("YOUR_MAT_EVENT_ID", items, 1, trans.productId.ToString(), priceAmount, priceCurrency, 0, null, null);
        Debug.LogError("Leanplum : " + skuInfo.priceAmountMicros);
        // Leanplum receives the raw micros as a whole number rather than the decimal amount used
        // above.
        LeanplumSDK.Leanplum.TrackGooglePlayPurchase(productId, long.Parse(skuInfo.orginalJson["price_amount_micros"].ToString()), priceCurrency, receiptSWRVE, trans.signature, null);
    }

    /// <summary>
    /// Matches each SKU to every button whose shop item's remote name equals its product id, so two
    /// buttons for one product both get the store's price string.
    /// </summary>
    void UpdatePrices()
    {
        if (shopButtons.Count > 0)
        {
            Debug.Log("Update price");

            foreach (var skuInfo in skusArray)
            {
                var curButtonArray = shopButtons.Where(i => i.shopItem.remoteName == skuInfo.productId).ToArray();
                if (curButtonArray.Length > 0)
                {
                    foreach (var button in curButtonArray)
                    {
                        button.ChangePrice(skuInfo.price);
                    }
                }
            }
        }
        else { Debug.Log("Update prices failed, no buttons"); }
    }

    public void DebugConsume(string productId)
    {
    }

    void OnLevelWasLoaded(int level)
    {
        // Drops references to the previous scene's buttons before any price refresh.
        shopButtons.Clear();
        if (skusArray.Count > 0)
            UpdatePrices();
    }
}

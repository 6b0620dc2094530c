using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;          //kolejny z darmowych plugin odpowiedzialny za In App Purchase
public class shopMgr : MonoBehaviour
{
	public string[] prodId = 						//identyfikatory produktów
	{
		"gp_1",
		"gp_2",
		"gp_3",		
		"gp_4",		
		"gp_5",		
		"gp_6",
		"double_1",	
		"gs_1",
		"gs_2"
	};
	
	void Awake()
	{
		// The plugin is initialised before LoadItems requests product data.
		IAP.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );
		LoadItems();
		
	}

	void Start()
	{
		GoogleIABManager.consumePurchaseSucceededEvent += PurchaseSuccess;		//gdy zakup sie powiodl nastepuje konsumpcja
		// Every listed product is consumed at start, so purchases left unconsumed from earlier
		// runs do not block buying again.
		GoogleIAB.consumeProducts(prodId);
	}
	
	private void PurchaseSuccess(GooglePurchase trans)
	{

		Debug.Log("kupione " + trans);
		// Every successful consumption repeats the consume request for the whole list.
		GoogleIAB.consumeProducts(prodId);
	}

	public static void LoadItems()										//laduje itemy
    {
		// This list repeats prodId and must be kept in step with it and with buyItemButton's
		// product ids.
		string[] itemIds = new string[] {								//id itemow
		"gp_1",								
		"gp_2",
		"gp_3",		
		"gp_4",		
		"gp_5",		
		"gp_6",
		"double_1",	
		"gs_1",
		"gs_2"
		};
        IAP.requestProductData( itemIds, itemIds, new Action<List<IAPProduct>>( productList =>
        {
            Debug.Log( "Product list received" );
            Prime31.Utils.logObject( productList );
        }));
    }


	public static bool CanMakePayments()							//czy gracz może dokonywać zakupów
    {
		bool x = false;
        Debug.Log( "Can make payments: " + x );
		return x;
    }
}

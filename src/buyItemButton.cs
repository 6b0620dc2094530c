/*
 * Starts an in-app purchase when the button is touched, choosing the product from the first
 * character of the GameObject's name. Digits 1 to 6 buy gp_1 to gp_6 and hand the item over
 * through buyNow, D doubles the player's total score, and S and G buy gs_1 or gs_2, set a bought
 * flag in PlayerSettings and slide the good or great object. Each result arrives later in a
 * callback, so OnTouch returns before the purchase finishes.
 */
using UnityEngine;
using System;
using Prime31;

//odpowiada za zakup konkretnego itemu
public class buyItemButton : MenuButton {
	public GameObject item;
	/// <summary>
	/// Refilled from the object's name on every touch and cleared by buyNow after a successful buy.
	/// </summary>
	private string itemId = null;		//zaglada do id itemu w celu stworzenia obslugi dla kazdego z nich
	public GameObject good;			//comfort mode item
	public GameObject great;		//great mmode item

	void Start () {

	}	
	
	// Update is called once per frame
	void Update () {

	}
	
	public override void OnTouch()
	{
			// Only the first character decides the product, so a name such as 3_pack selects gp_3;
			// a name starting with any other character starts no purchase and only saves.
			itemId = gameObject.name;
			if(itemId.StartsWith("1"))
			{
				// The callback runs when the store answers; the gp products are consumed whether
				// or not the purchase succeeded, so they can be bought again.
				IAP.purchaseConsumableProduct( "gp_1", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_1");
                                } );
			}
			else if(itemId.StartsWith("2"))
			{
				IAP.purchaseConsumableProduct( "gp_2", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_2");
                                } );
			}
			else if(itemId.StartsWith("3"))
			{
				IAP.purchaseConsumableProduct( "gp_3", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_3");
                                } );
			}
			else if(itemId.StartsWith("4"))
			{
				IAP.purchaseConsumableProduct( "gp_4", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_4");
                                } );
			}
			else if(itemId.StartsWith("5"))
			{
				IAP.purchaseConsumableProduct( "gp_5", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_5");
                                } );
					Debug.Log(itemId);
			}
			else if(itemId.StartsWith("6"))
			{
				IAP.purchaseConsumableProduct( "gp_6", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product gp_6 result: " + didSucceed );
	                                if (didSucceed)
									{
										buyNow();
									}
									GoogleIAB.consumeProduct("gp_6");
                                } );
					Debug.Log(itemId);
			}
			else if(itemId.StartsWith("D"))
			{
				IAP.purchaseConsumableProduct( "double_1", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                if (didSucceed)
									{
	                                // Doubling is done in a long so it cannot wrap: a total of
	                                // 1,500,000,000 becomes 3,000,000,000, which is above
	                                // int.MaxValue and is clamped to 2,147,483,647 before the cast
	                                // back.
	                                long pkt = PlayerSettings.totalScore;
									pkt*=2;
									if(pkt>int.MaxValue)
										pkt=int.MaxValue;
	                                PlayerSettings.totalScore=(int)pkt;
									MainMenuControler.instance.updateGuiScore();
									PlayerSettings.save();
									}
                                } );							
			}
			else if(itemId.StartsWith("S"))
			{
				Debug.Log("mmm");
				IAP.purchaseConsumableProduct( "gs_1", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                 if (didSucceed)
								{
									buyNow();
									// Unlike the gp products, gs_1 and gs_2 are consumed only on
									// success.
									PlayerSettings.startBought= 1;
									GoogleIAB.consumeProduct("gs_1");
									// Moves the good object 11.1 units left along its local x
									// axis.
									good.transform.Translate(-11.1f,0,0);
									PlayerSettings.save();	
								}
                                } );
			}
			else if(itemId.StartsWith("G"))
			{
				Debug.Log("mmm");
				IAP.purchaseConsumableProduct( "gs_2", ( didSucceed ) =>
                                {
	                                Debug.Log( "purchasing product 10000Pack result: " + didSucceed );
	                                 if (didSucceed)
								{
									buyNow();
									GoogleIAB.consumeProduct("gs_2");
									PlayerSettings.GreatBought= 1;
									great.transform.Translate(-11.1f,0,0);
									PlayerSettings.save();	
								}
                                } );
			}
			// Runs right after the purchase request is sent, before any callback has reported a
			// result; the callbacks save again once they change settings.
			PlayerSettings.save();	
	}
	void PurchaseSuccess(GooglePurchase trans)
	{
	    Debug.Log("kupione " + trans);
	}
	void buyNow()
	{
		Debug.Log("Kupiono: " + itemId);
		buyItem target = (buyItem)item.GetComponent(typeof(buyItem));
		target.buy();
		itemId = String.Empty;
		PlayerSettings.save();	
	}
}

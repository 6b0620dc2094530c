// Stand-in of the store screen's product button (ShopButton and its ShopItemT): a scene component
// that shows one store product and its price. ShopController finds the buttons in its shopButtons
// list and hands each the store's price for its product id. Reaches no network: ChangePrice keeps
// the price in `price` and logs it to ShopButton.Sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopButton : MonoBehaviour
{
    public static readonly List<string> Sent = new List<string>();

    /// <summary>The product a button shows.</summary>
    [Serializable]
    public class ShopItemT
    {
        /// <summary>The store's product id.</summary>
        public string remoteName;
    }

    public ShopItemT shopItem = new ShopItemT();

    /// <summary>The price last given to ChangePrice.</summary>
    public string price;

    public void ChangePrice(string newPrice)
    {
        price = newPrice;
        StandInLog.Record(Sent, "[ShopButton] " + shopItem.remoteName + " price " + newPrice);
    }
}

using System.Linq;
using UnityEngine;

/// <summary>
/// The shop's objects: in the main menu the store products (ShopButtons) in MorePacks' windows,
/// wired to the scene's ShopController, tabs between the windows, the old store (shopMgr and its
/// buyItemButtons) and the daily scratch card; in a level the products of the gold and health
/// windows. Nothing in src starts a Google purchase from a ShopButton: they only show prices.
/// </summary>
public static partial class Scenes
{
    static readonly string[] GoldProducts = { "v1_pocket_change", "v1_gold_stack", "v1_trunk_full_of_gold", "v1_gold_safe", "v1_gold_trailer", "v1_gold_vault" };
    static readonly string[] HealthProducts = { "hp_1", "hp_2", "hp_3" };
    static readonly string[] DealProducts = { "double_1", "mb", "smart_deal" };

    static partial void ShopScreens(Transform main, Transform garage, Transform stores)
    {
        // The store windows (made by the menu) and their products, priced by the scene's ShopController.
        var packs = Object.FindObjectsOfType<MorePacks>().Last();
        var shop = Object.FindObjectsOfType<ShopController>().Last();
        shop.shopButtons.AddRange(Products(packs.MoreGold.transform, GoldProducts));
        shop.shopButtons.AddRange(Products(packs.MoreHealth.transform, HealthProducts));
        shop.shopButtons.AddRange(Products(packs.MoreSmartestDeals.transform, DealProducts));
        Label(Pack("GoldTab", stores, -4, 3, PackTypeForCoins.GOOLD, "gold_store"), "GOLD");
        Label(Pack("HealthTab", stores, 0, 3, PackTypeForCoins.HEALTH, "health_store"), "HEALTH");
        Label(Pack("DealsTab", stores, 4, 3, PackTypeForCoins.SMARTEST_DEALS, "smartest_deals"), "DEALS");

        // The old store: buttons named by their pack (1-6 gold, D double, S start, G great), each its own item.
        var old = Add<shopMgr>("OldStore", stores, 0, -2).transform;
        int[] amounts = { 1000, 5000, 10000, 25000, 50000, 100000, 0, 20000, 50000 };
        string[] names = { "1Pack", "2Pack", "3Pack", "4Pack", "5Pack", "6Pack", "DoublePack", "StartPack", "GreatPack" };
        var good = Text("ComfortMode", old, "COMFORT MODE", -8, -1).gameObject;
        var great = Text("GreatMode", old, "GREAT MODE", 8, -1).gameObject;
        for (int i = 0; i < names.Length; i++)
        {
            var button = Button<buyItemButton>(names[i], old, -5 + 2 * (i % 6), -(i / 6));
            button.gameObject.AddComponent<buyItem>().amount = amounts[i];
            button.item = button.gameObject;
            button.good = good;
            button.great = great;
            Label(button, names[i].ToUpper());
        }

        // The daily scratch card: three slots (shown when a board opens), the wait to the next board, and
        // the cheat that ends the wait.
        var card = Add<Zdrapka>("ScratchCard", main, 0, -3);
        for (int i = 0; i < 3; i++)
        {
            var aim = Button<ZdrapkaTap>("Scratch" + i, card.transform, -4 + 2 * i, 0);
            aim.i = i;
            Label(aim, "SCRATCH");
            card.aims[i] = aim.gameObject;
            aim.gameObject.SetActive(false);
        }
        card.textTime = Text("ScratchTime", card.transform, "", 0, 0.7f);
        var reward = Add<CoinReward>("CoinReward");
        reward.text = Text("CoinAmount", reward.transform);
        reward.won = Text("CoinWon", reward.transform, "WON").gameObject;
        Engine.MakePrefab(reward.gameObject);
        card.prefabCoinReward = reward.gameObject;
        var cheat = Button<Cheat>("ScratchCheat", card.transform, 2, 0);
        cheat.timer = card;
        Label(cheat, "NEXT BOARD");
    }

    static partial void LevelStoreWindows(GameObject moreGold, GameObject moreHealth)
    {
        Products(moreGold.transform, GoldProducts);
        Products(moreHealth.transform, HealthProducts);
    }

    /// <summary>One ShopButton per product id, titled with its entry's title.</summary>
    static ShopButton[] Products(Transform window, string[] ids)
    {
        return ids.Select((id, i) =>
        {
            var button = Add<ShopButton>(id, window, 0, -0.5f * (i + 1));
            button.shopItem.remoteName = id;
            button.gameObject.AddComponent<TextMesh>().text = Shop.ShopDictionaries.shopDictionary_ForCurrentVersion[id].title;
            return button;
        }).ToArray();
    }
}

/*
 * Exercises the menu shop from a new player's state. The constructor clears cash, packs and
 * purchase flags, sets IAP to refuse purchases, and starts the first scene. Tests then tap store
 * and pack buttons. Some set IAP to approve or report a billing purchase through GoogleIABManager,
 * then check PlayerPrefs, GameSettings and the menu objects for exactly the grants expected.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop in the main menu as the start builds it: a new player with no cash, the store unpaid
/// (the old store's IAP refuses, and billing reports only what a test reports).
/// </summary>
public class ShopTests : TestScene
{
    public ShopTests()
    {
        GameSettings.Cash = 0;
        GameSettings.health = 1;
        GameSettings.nitro = 0;
        GameSettings.shield = 0;
        GameSettings.doublePack = 0;
        GameSettings.IsPaidUser = false;
        GameSettings.phantom = GameSettings.likeASir = GameSettings.likeASirON = GameSettings.tooth = GameSettings.toothON = 0;
        GameSettings.abilities[1].level = 0;
        PlayerSettings.totalScore = 0;
        PlayerSettings.startBought = PlayerSettings.GreatBought = 0;
        // Purchases are refused unless a test sets this flag; the approving test sets it back to
        // false in finally, so later tests start with refusals.
        IAP.StandInApprovesPurchases = false;
        Engine.StartScene(Scenes.First);
        Engine.Frame();
    }

    static GameObject Named(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    [Fact]
    public void TheStorePricesItsProductsAndAPurchaseTriedAtTheStartGrantsNothing()
    {
        var buttons = Object.FindObjectsOfType<ShopController>()[0].shopButtons;
        Assert.Equal(12, buttons.Count);
        // Every one of the 12 shop buttons shows the price $0.99.
        Assert.All(buttons, b => Assert.Equal("$0.99", b.price));

        Assert.True(Program.Tap("Store"));
        float comfort = Named("ComfortMode").transform.position.x, great = Named("GreatMode").transform.position.x;
        foreach (string pack in new[] { "3Pack", "DoublePack", "StartPack", "GreatPack" })
            Assert.True(Program.Tap(pack));

        Assert.Contains("[IAP] purchase gs_1 refused", IAP.Sent);
        Assert.Equal(0, PlayerSettings.totalScore);
        Assert.Equal(0, PlayerPrefs.GetInt("startbought", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("great", -1));
        // The mode panels stay where they were, because no pack was granted.
        Assert.Equal(comfort, Named("ComfortMode").transform.position.x);
        Assert.Equal(great, Named("GreatMode").transform.position.x);
        Assert.Equal(0, GameSettings.Cash);
        Assert.False(GameSettings.IsPaidUser);
    }

    [Fact]
    public void AnOldStorePurchaseTheStoreApprovesGrantsItsPack()
    {
        IAP.StandInApprovesPurchases = true;
        try
        {
            Program.Tap("Store");
            float comfort = Named("ComfortMode").transform.position.x;
            Program.Tap("StartPack");
            Assert.Equal(20000, PlayerSettings.totalScore);
            Assert.Equal(1, PlayerPrefs.GetInt("startbought"));
            // Buying the start pack moves ComfortMode 11.1 to the left, to three decimals.
            Assert.Equal(comfort - 11.1f, Named("ComfortMode").transform.position.x, 3);
            Assert.Equal(0, PlayerSettings.GreatBought);
            Program.Tap("DoublePack");
            // The double pack adds another 20000, so the stored total is 40000.
            Assert.Equal(40000, PlayerPrefs.GetInt("totalScore"));
        }
        finally
        {
            IAP.StandInApprovesPurchases = false;
        }
    }

    [Fact]
    public void AReportedPurchaseGrantsExactlyItsEntryOnceTheStoreConsumedIt()
    {
        Program.Tap("Store");
        GoogleIABManager.StandInReportPurchase("smart_deal");
        Engine.Run(1);

        // Smart deal: a mystery box (100000 cash, 10 shield, 10 health, 40 nitro, the extras), 15 health, double coin.
        Assert.Contains("[GoogleIAB] consume smart_deal", GoogleIAB.Sent);
        Assert.Equal(100000, PlayerPrefs.GetInt("Cash"));
        // Health is 1 from the constructor, plus 10 from the box and 15 from the deal, which gives
        // 26.
        Assert.Equal(26, PlayerPrefs.GetInt("health"));
        Assert.Equal(10, GameSettings.shield);
        Assert.Equal(40, GameSettings.nitro);
        Assert.Equal(1, PlayerPrefs.GetInt("DoublePack"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsPaidUser"));
        Assert.Equal(1, PlayerPrefs.GetInt("likeASirON"));
        Assert.True(MainMenu_CarControler.instance.currentCarObject.GetComponent<Parametrs>().MBextras[0].activeSelf);

        // A second menu brings a second ShopController, which must not grant again.
        Program.Load(Scenes.First);
        GoogleIABManager.StandInReportPurchase("hp_1");
        // hp_1 raises health from 26 to 46 and cash is unchanged, so the purchase is granted once
        // even though there are two ShopControllers.
        Assert.Equal(46, GameSettings.health);
        Assert.Equal(100000, GameSettings.Cash);
    }

    [Fact]
    public void AMysteryBoxBoughtInALevelOpensTheBoxAndFillsTheRunsNitro()
    {
        Program.Tap("Play");
        Engine.Run(1);
        GoogleIABManager.StandInReportPurchase("mb");
        Assert.True(Named("NewBox").activeSelf);
        Assert.False(Named("OldBox").activeSelf);
        Assert.Equal(1, GameSettings.phantomON);
        Assert.True(Named("Phantom").activeSelf);
        // Bought during a run, the box also fills the current run's nitro.
        Assert.True(PlayerManager.instance.Nitro.getNitro() > 0);
        Assert.Equal(10, GameSettings.shield);
    }

    [Fact]
    public void GetPackSellsNitroForCashAndShortOfCashOpensTheGoldStore()
    {
        GameSettings.Cash = 600;
        Program.Tap("BoosterPacks");
        Program.Tap("BuyNitro");
        Assert.Equal(GameSettings.abilities[1].currentVal(), PlayerPrefs.GetInt("nitro"));
        // Cash falls from 600 to 100, so nitro costs 500.
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));

        Program.Tap("BuyShield");
        // With 100 cash the shield is not bought and the gold store opens instead.
        Assert.Equal(0, GameSettings.shield);
        Assert.Equal(100, GameSettings.Cash);
        Assert.True(Named("MoreGold").activeInHierarchy);
        Assert.True(Program.Tap("BackStores"));
    }

    [Fact]
    public void TheScratchCardPaysOncePerBoardAndShowsTheWait()
    {
        Engine.Frame();
        Assert.Equal("choose one reward:", Named("ScratchTime").GetComponent<TextMesh>().text);
        Assert.True(Program.Tap("Scratch1"));
        var won = Engine.Objects.Single(o => o.name == "CoinWon" && o.activeSelf).transform.parent.GetComponent<CoinReward>();
        int paid = (int)won.coinRewardType;
        // The card pays the amount of its coinRewardType into Cash, which started at 0.
        Assert.Equal(paid, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "CoinAmount" && o.activeInHierarchy));
        Assert.False(Program.Tap("Scratch0"));
        // Calling OnTouch directly on an already used board pays nothing more.
        Named("Scratch0").GetComponent<ZdrapkaTap>().OnTouch();
        Engine.Frame();
        Assert.Equal(paid, GameSettings.Cash);
        // The wait text starts at 23h 58m.
        Assert.StartsWith("get more for: \n23h 58m", Named("ScratchTime").GetComponent<TextMesh>().text);

        // The next board waits across a new start of the menu, until the cheat ends the wait.
        Program.Load(Scenes.First);
        // The wait is still in force after the menu is started again.
        Assert.False(Program.Tap("Scratch0"));
        Program.Tap("ScratchCheat");
        Engine.Frame();
        Assert.True(Program.Tap("Scratch0"));
        Assert.True(GameSettings.Cash > paid);
    }
}

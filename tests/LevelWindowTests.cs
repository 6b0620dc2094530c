/*
 * Tests for the windows that open during a level: pause, save-me after a crash, rate-me, the gas
 * offers and the nitro offer. Each test starts from the LevelTest fixture, presses named buttons
 * with Program.Tap and moves time forward with Engine.Run or Engine.Frame. It then checks which
 * windows are active, Time.timeScale, cash, health, gas or nitro, and the values stored in
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelWindowTests : LevelTest
{
    /// <summary>
    /// Reads the singleton on every use, so the test always sees whichever GuiManager instance is
    /// current.
    /// </summary>
    GuiManager Gui { get { return GuiManager.instance; } }

    [Fact]
    public void PauseStopsTimeAndShowsThePauseWindowAndResumeBringsPlayBack()
    {
        Assert.True(Program.Tap("PauseButton"));
        Engine.Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Gui.pauseMenu.activeSelf);
        // The car's z is recorded and compared after a full second at time scale 0, which shows
        // that pause freezes movement as well as showing the window.
        float z = Car.z;
        Engine.Run(1);
        Assert.Equal(z, Car.z);

        Assert.True(Program.Tap("Resume"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gui.pauseMenu.activeSelf);
        Engine.Run(0.5f);
        Assert.True(Car.z > z);
    }

    [Fact]
    public void ACrashOpensSaveMeAndARepairSpendsAPackAndDrivesOn()
    {
        Crash();
        Assert.True(Run.killed);
        Assert.True(Gui.saveMe.activeSelf);
        Assert.False(Gui.hud.activeInHierarchy);
        Assert.True(Gui.licznikRepairMe.run);
        Assert.True(Named("RepairPanel").activeSelf);
        Assert.False(Named("NoPacksPanel").activeSelf);

        Assert.True(Program.Tap("Repair"));
        // Health drops to 0 after one repair, so the second Crash below finds no pack left.
        Assert.Equal(0, GameSettings.health);
        Assert.False(Gui.saveMe.activeSelf);
        Assert.True(Gui.hud.activeInHierarchy);
        Engine.Run(2);
        Assert.False(Run.killed);
        Assert.Equal(0f, Run.damage);
        Assert.True(Run.carMovement.enabled);
        // After two seconds the car must have moved forward at more than 20 along z, which shows
        // that it drives on rather than only being un-killed.
        Assert.True(Run.player.rigidbody.velocity.z > 20);

        // The next crash finds no pack left: the out-of-health panel instead of the repair.
        Crash();
        Assert.False(Named("RepairPanel").activeSelf);
        Assert.True(Named("NoPacksPanel").activeSelf);
    }

    [Fact]
    public void WithNoPackLeftSaveMeOffersPacksForCashAndTheCountdownSavesAndLeaves()
    {
        GameSettings.health = 0;
        Crash();
        Assert.False(Named("RepairPanel").activeSelf);
        Assert.True(Named("NoPacksPanel").activeSelf);
        Assert.Equal(ResourcesManager.M_OutOfHP_D__tittle, Named("OutOfHealthTitle").GetComponent<TextMesh>().text);

        // With the cash the fixture starts with, BuyHealth opens need-more-gold rather than
        // buying. NeedMoreGoldBack must return to save-me.
        Assert.True(Program.Tap("BuyHealth"));
        Assert.True(Gui.needMoreGold.activeSelf);
        Assert.True(Program.Tap("NeedMoreGoldBack"));
        Assert.True(Gui.saveMe.activeSelf);
        // The pack costs 1000 here: 1500 in cash leaves 500. Health becomes the third ability's
        // current value.
        GameSettings.Cash = 1500;
        Assert.True(Program.Tap("BuyHealth"));
        Assert.Equal(500, GameSettings.Cash);
        Assert.Equal(GameSettings.abilities[2].currentVal(), GameSettings.health);
        // The repair panel is checked only after a frame has run.
        Engine.Frame();
        Assert.True(Named("RepairPanel").activeSelf);

        // Running half a second past the smashed-car countdown must leave for the main menu. It
        // also stores one finished game and puts the time scale back to 1.
        Engine.Run(ResourcesManager.M_CarIsSmashed_D__time_counter + 0.5f);
        Assert.Equal(LevelsManager.MainMenuName, Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("totalGames"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheRateMeWindowComesFirstOnEveryTenthGameAfterTwoSessions()
    {
        // Three sessions and nine earlier games mean that giving up makes totalGames 10. The
        // rate-me window then shows in the level itself, paused, before any scene change.
        GameSettings.Number_of_sessions = 3;
        GameSettings.totalGames = 9;
        Crash();
        Assert.True(Program.Tap("GiveUp"));
        Assert.Equal(10, GameSettings.totalGames);
        Assert.Equal("level_fast_road", Application.loadedLevelName);
        Assert.True(Gui.rateMe.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Program.Tap("Star5"));
        Assert.Equal(1, PlayerPrefs.GetInt("isRatedGame"));

        // With 11 games the rate-me call shows nothing. After one frame the main menu is loaded
        // and time runs again.
        GameSettings.totalGames = 11;
        Gui.ShowRateMe();
        Engine.Frame();
        Assert.Equal(LevelsManager.MainMenuName, Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheFirstEmptyTankIsFreeAndTheNextCosts500OrOpensNeedMoreGold()
    {
        // Empty gas plus one frame opens the free first-time offer and pauses. FillGasFree fills
        // the tank to within 0.99 to 1.
        GameSettings.gas = 0;
        Engine.Frame();
        Assert.True(Gui.firstTimeGas.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Program.Tap("FillGasFree"));
        Assert.InRange(GameSettings.gas, 0.99f, 1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gui.firstTimeGas.activeSelf);

        GameSettings.gas = 0;
        Engine.Frame();
        Assert.True(Gui.GasFill.gameObject.activeSelf);
        // On the second empty tank the refill countdown starts between 500 and 600 seconds.
        Assert.InRange(Gui.GasFill.timeCount.timeToEnd, 500, 600);
        // 499 is one short of the 500 refill price, so FillGas opens need-more-gold and the gas
        // stays at 0.
        GameSettings.Cash = 499;
        Assert.True(Program.Tap("FillGas"));
        Assert.True(Gui.needMoreGold.activeSelf);
        Assert.Equal(0f, GameSettings.gas);
        Assert.True(Program.Tap("GoToStore"));
        Assert.True(Gui.moreGold.activeSelf);

        // GasOut(600) reopens the offer directly. 600 minus the 500 price leaves 100.
        GameSettings.Cash = 600;
        Gui.GasOut(600);
        Assert.True(Program.Tap("FillGas"));
        Assert.Equal(100, GameSettings.Cash);
        Assert.InRange(GameSettings.gas, 0.99f, 1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheGasCountdownEndsInAFreeTank()
    {
        // These prefs mark the free fill as used and the timer as started, with the last fill
        // stored as DateTime.ToBinary text 590 seconds in the past. About 10 seconds of the
        // countdown remain.
        PlayerPrefs.SetInt("firstTimeGass", 0);
        PlayerPrefs.SetInt("GasRestartedTimer", 1);
        PlayerPrefs.SetString("LastTimeForGas", DateTime.Now.AddSeconds(-590).ToBinary().ToString());
        GameSettings.gas = 0;
        Engine.Frame();
        Assert.True(Gui.GasFill.gameObject.activeSelf);
        Assert.InRange(Gui.GasFill.timeCount.timeToEnd, 5, 10);
        // Running 11 seconds passes the end of the countdown, which fills the tank, closes the
        // window and restores the time scale.
        Engine.Run(11);
        Assert.InRange(GameSettings.gas, 0.99f, 1f);
        Assert.False(Gui.GasFill.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OutOfNitroFillsTheRunsNitroToCapacityForCash()
    {
        // 400 is under the nitro price, so the first BuyNitro opens need-more-gold. Back returns
        // to the nitro window.
        GameSettings.Cash = 400;
        Program.Swipe("up");
        Assert.True(Gui.nitro.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Program.Tap("BuyNitro"));
        Assert.True(Gui.needMoreGold.activeSelf);
        Assert.True(Program.Tap("NeedMoreGoldBack"));
        Assert.True(Gui.nitro.activeSelf);

        // 600 minus a 500 price leaves 100. The run's nitro becomes the second ability's current
        // value and the offer hides, waiting for NitroContinue.
        GameSettings.Cash = 600;
        Assert.True(Program.Tap("BuyNitro"));
        Assert.Equal(100, GameSettings.Cash);
        Assert.Equal(GameSettings.abilities[1].currentVal(), Run.Nitro.getNitro());
        Assert.False(Named("NitroOffer").activeSelf);
        Assert.True(Program.Tap("NitroContinue"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Gui.hud.activeInHierarchy);
    }
}

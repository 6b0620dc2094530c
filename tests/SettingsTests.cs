/*
 * Checks the kept settings outside a level: gas and its free-tank timer, saving and reloading
 * GameSettings, achievements, keys counted in health, and one-time and daily events. Each test
 * writes values straight into GameSettings or PlayerPrefs and reads them back through the code
 * that owns them.
 */
using System;
using UnityEngine;
using Xunit;

public class SettingsTests : TestScene
{
    [Fact]
    public void GasStopsAtEmptyAndTheFreeTankWaitsTenMinutes()
    {
        PlayerManager manager = null;
        Engine.Build(() =>
        {
            Scenes.Container();
            var holder = Scenes.Obj("PlayerManager");
            // The holder is inactive before AddComponent, so Unity runs no Awake on the
            // PlayerManager and only its properties are read.
            holder.SetActive(false);
            manager = holder.AddComponent<PlayerManager>();
        });
        GameSettings.gas = 0.01f;
        GameSettings.gas -= 0.5f;
        // Subtracting 0.5 from 0.01 gives 0 rather than a negative value.
        Assert.Equal(0f, GameSettings.gas);
        Assert.True(manager.OutOfGas);

        GameSettings.SetLastTimeForGas();
        // Just after the gas time is stored, the wait is between 590 and 600 seconds.
        Assert.InRange(manager.AmountOfTimeToWaitForGas, 590, 600);
        GameSettings.SetOneFreeGas();
        Assert.Equal(0, manager.AmountOfTimeToWaitForGas);

        GameSettings.BuyGas();
        Assert.Equal(1f, GameSettings.gas);
        Assert.False(GameSettings.IsGasRestartedTimerPreff);
    }

    [Fact]
    public void SaveAndAFreshStartAgreeUnderBothNames()
    {
        GameSettings.Cash = 1234;
        GameSettings.shield = 3;
        GameSettings.health = 5;
        GameSettings.vibration = false;
        GameSettings.Stars_BestScore = 4;
        GameSettings.Save();
        int sessions = PlayerPrefs.GetInt("Number_of_sessions", 0);

        // The fields are read by reflection from the freshly started type, after Save has stored
        // them.
        Type fresh = FreshStart("GameSettings");
        Assert.Equal(1234, fresh.GetField("Cash").GetValue(null));
        Assert.Equal(3, fresh.GetField("shield").GetValue(null));
        // health is a property declared on the base type, so it is looked up there.
        Assert.Equal(5, fresh.BaseType.GetProperty("health").GetValue(null));
        Assert.Equal(false, fresh.GetField("vibration").GetValue(null));
        Assert.Equal(4, fresh.GetProperty("Stars_BestScore").GetValue(null));
        // Each fresh start counts one more session.
        Assert.Equal(sessions + 1, fresh.GetField("Number_of_sessions").GetValue(null));
    }

    [Fact]
    public void AnAchievementIsMarkedAndUnlockedOnce()
    {
        Achievements.ListOfAchievements[7].have = false;
        int sent = PlayGameServices.Sent.Count;
        Achievements.checkAndSet(7);
        // The second call finds the achievement already held and sends nothing more.
        Achievements.checkAndSet(7);
        Assert.True(Achievements.ListOfAchievements[7].have);
        Assert.Equal(1, PlayerPrefs.GetInt("achievement7", 0));
        Assert.Equal(sent + 1, PlayGameServices.Sent.Count);
    }

    [Fact]
    public void KeysRefuseWhenShortAndSpendWhenEnough()
    {
        GameSettings.health = 2;
        // A request larger than the count returns -1 and takes nothing; using exactly 2 returns 0
        // and leaves none, so buying 4 gives 4.
        Assert.Equal(-1, Keys.Use(3));
        Assert.Equal(2, Keys.Count());
        Assert.Equal(0, Keys.Use(2));
        Keys.Buy(4);
        Assert.Equal(4, Keys.Count());
    }

    [Fact]
    public void ASingleEventHoldsUntilConsumedAndADailyOneUntilTheNextDay()
    {
        var once = new SingleEvent("share", "1");
        Assert.True(once.firstTime);
        once.Consume();
        // A new instance under the same key reads the consumed state, so it is stored between
        // instances.
        Assert.False(new SingleEvent("share", "1").firstTime);

        var daily = new SingleEventPerDay("like");
        Assert.True(daily.Available);
        daily.Consume();
        Assert.False(new SingleEventPerDay("like").Available);
        PlayerPrefs.SetString("SingleEventPerDay_like", DateTime.Now.AddDays(-1).ToBinary().ToString());
        // Backdating the stored time by one day makes the same instance available again, so
        // Available reads the stored value on each check.
        Assert.True(daily.Available);
    }
}

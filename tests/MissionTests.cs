/*
 * Drives the career missions through the menu as a player would. Play resets the kept values and
 * seeds WorldManager.rand, then starts the first scene and marks every earlier mission rewarded so
 * the panel opens on the chosen one. It taps Play, runs one second, then turns traffic generation
 * off and sets the pursuit timer. RunUntil then steps frames until a test's condition holds,
 * tapping Repair whenever the save-me window shows. Play must come before any RunUntil, because
 * each test's timings are counted from that level start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The career missions, each chosen in the menu's mission panel and played in its level as the
/// start builds them; the trucks are off, so only the mission's own event meets the car.
/// </summary>
public class MissionTests : TestScene
{
    static GuiManager Gui { get { return GuiManager.instance; } }
    static MobManager Mobs { get { return MobManager.instance; } }
    static Vector3 Car { get { return PlayerManager.instance.player.transform.position; } }
    /// <summary>
    /// Searched anew on every read, so Length and the items are the police cars present in that
    /// frame.
    /// </summary>
    static PoliceMovement[] Police { get { return Object.FindObjectsOfType<PoliceMovement>(); } }

    /// <summary>The missions before this one rewarded; the panel opens on it and it is played.</summary>
    static void Play(int mission, float pursuitTimer = 45)
    {
        // Cash starts at 0 so each test can compare Cash with the mission reward alone.
        GameSettings.Cash = 0;
        GameSettings.health = 50;
        GameSettings.gas = 1;
        GameSettings.totalGames = 0;
        // A fixed seed makes the generated road repeat from run to run, which the timing asserts
        // depend on.
        WorldManager.rand = new System.Random(1);
        Engine.StartScene(Scenes.First);
        Engine.Frame();
        // Marks missions 0 to mission-1 rewarded; for Play(2) that is missions 0 and 1, so the
        // panel opens on the third.
        for (int i = 0; i < mission; i++) LevelsManager.Levels_Career[i].levelStatistic.IsRewardReceived = true;
        Assert.True(Program.Tap("Missions"));
        // Confirms the panel opened on the chosen mission before PlayMission is tapped.
        Assert.Equal(LevelsManager.Levels_Career[mission].mission_name, Engine.Objects.First(o => o.name == "MissionName").GetComponent<TextMesh>().text);
        Assert.True(Program.Tap("PlayMission"));
        Engine.Run(1);
        // Traffic is turned off after the first second so only the mission's event meets the car;
        // the pursuit timer defaults to 45, and the short tests pass 3.
        Mobs.generationOn = false;
        Mobs.PursuitTimer = pursuitTimer;
    }

    /// <summary>Runs until the cue, repairing the car after a crash; false if it did not come.</summary>
    static bool RunUntil(System.Func<bool> cue, float seconds)
    {
        // Steps at most seconds / Engine.FrameStep frames and stops early once the cue holds; a
        // cue already true takes no frame.
        for (int f = 0; f < seconds / Engine.FrameStep && !cue(); f++)
        {
            Engine.Frame();
            // Tapping Repair whenever save-me shows keeps a crash from stalling the wait.
            if (Gui.saveMe.activeSelf) Program.Tap("Repair");
        }
        // The cue is checked once more, so the result reflects the last frame stepped.
        return cue();
    }

    [Fact]
    public void AFirstPursuitRunSendsThreePoliceCarsAndOnceTheyTurnPeacefulCompletesPaysOnceAndOpensTheNextMission()
    {
        // A pursuit timer of 3 lets the police turn peaceful within the waits below.
        Play(0, 3);
        // The first mission's intro stops the run first.
        Assert.True(RunUntil(() => Gui.firstMissionTatiana.activeSelf, 3));
        // A timeScale of 0 shows the intro has paused the run.
        Assert.Equal(0f, Time.timeScale);
        // Taps Continue at most twice and stops as soon as the intro closes.
        for (int i = 0; i < 2 && Gui.firstMissionTatiana.activeSelf; i++) Assert.True(Program.Tap("TatianaContinue"));

        Assert.True(RunUntil(() => Police.Length > 0, 20));
        Assert.Equal(MobManager.GenerationMode.Pursuit, Mobs.currentGenerationMode);
        Assert.Equal(3, Police.Length);
        // Every police car must be hard, in pursuit and behind the car, that is, at a lower z.
        Assert.All(Police, p => Assert.True(p.Aggression == PoliceMovement.LevelsOfAggression.HARD && p.pState == PoliceMovement.PoliceState.PURSUIT && p.transform.position.z < Car.z));
        Assert.True(GamemodeManager.instance.bossActive);

        // 3.5 seconds is past the 3-second pursuit timer, so the police should have calmed down by
        // then.
        Engine.Run(3.5f);
        Assert.All(Police, p => Assert.Equal(PoliceMovement.LevelsOfAggression.PEACEFUL, p.Aggression));
        Assert.False(GamemodeManager.instance.bossActive);
        Assert.False(Gui.Completed.activeSelf);
        Assert.True(RunUntil(() => Gui.Completed.activeSelf, 6));
        // With Cash reset to 0, 15000 is the first mission's reward on its own.
        Assert.Equal(15000, GameSettings.Cash);
        Assert.Equal(DotString.Convert(15000), Engine.Objects.First(o => o.name == "Reward").GetComponent<TextMesh>().text);
        Assert.True(LevelsManager.Levels_Career[0].levelStatistic.IsRewardReceived);
        Assert.True(LevelsManager.Levels_Career[1].GetLevel_accesible());

        // A second completion pays nothing more.
        Gui.SuccessfulLevelMenuAtCareer();
        Assert.Equal(15000, GameSettings.Cash);

        // The window shows the cash the run earns, which the save on the way out adds.
        int earned = PlayerManager.Score.value;
        Assert.True(earned > 0);
        Engine.Frame();
        Assert.Equal(earned.ToString(), Engine.Objects.First(o => o.name == "CompletedCash").GetComponent<TextMesh>().text);

        Assert.True(Program.Tap("CompletedExit"));
        Engine.Frame();
        // Cash is the 15000 reward plus the score, added on exit.
        Assert.Equal(15000 + earned, GameSettings.Cash);
        Assert.True(Program.Tap("Missions"));
        Assert.Equal("MISSION 2:", Engine.Objects.First(o => o.name == "MissionLabel").GetComponent<TextMesh>().text);
        Assert.Contains(Engine.Objects, o => o.name == "PlayMission" && o.activeInHierarchy);
    }

    [Fact]
    public void APoliceCrashBustsTheRunAndPayingTheBillPlaysItAgainOrAsksForGold()
    {
        // This key is written before Play so it is already stored when the mission level starts.
        // This test taps no intro before its 40-second wait.
        PlayerPrefs.SetInt("level_career_0_memorableEvent", 1);
        Play(0);
        // The first run's PlayerManager is kept so it can be compared with the one after paying
        // the bill.
        PlayerManager run = PlayerManager.instance;
        Assert.True(RunUntil(() => Gui.Busted.activeSelf, 40));
        Assert.Equal("PoliceCar", GameSettings.killerTag);
        // No save-me window shows, so RunUntil never taps Repair here.
        Assert.True(run.killed && GameSettings.IsPlayerBusted && !Gui.saveMe.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(1);
        // After one second the countdown lies between 8.5 and 9.5, so it keeps running while
        // timeScale is 0.
        Assert.InRange(Gui.BustedTime.timeToEnd, 8.5f, 9.5f);

        Assert.True(Program.Tap("PayBill"));
        // With Cash at 0 the bill cannot be paid, so the need-more-gold window opens; Back returns
        // to Busted.
        Assert.True(Gui.needMoreGold.activeSelf);
        Assert.True(Program.Tap("NeedMoreGoldBack"));
        Assert.True(Gui.Busted.activeSelf);

        GameSettings.Cash = 10500;
        Assert.True(Program.Tap("PayBill"));
        // 10500 less the bill leaves 500, so the bill is 10000.
        Assert.Equal(500, GameSettings.Cash);
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(1);
        // A new PlayerManager shows the level was loaded again, and the attempt count rises to 2.
        Assert.NotSame(run, PlayerManager.instance);
        Assert.Equal("level_fast_road", Application.loadedLevelName);
        Assert.Equal(2, LevelsManager.Levels_Career[0].levelStatistic.Attempts);
    }

    [Fact]
    public void TheGoldTruckComesAfterTheObstaclesAndTheMissionEndsWhenItIsPassedTheThirdTime()
    {
        Play(1);
        Assert.True(RunUntil(() => Mobs.currentGenerationMode == MobManager.GenerationMode.GoldRun, 25));
        float start = Time.timeSinceLevelLoad;
        GoldRunTruck truck = null;
        Assert.True(RunUntil(() => (truck = Object.FindObjectsOfType<GoldRunTruck>().FirstOrDefault()) != null, 60));
        // The truck may appear no sooner than 27 seconds after gold-run mode begins, so the
        // obstacles come first.
        Assert.True(Time.timeSinceLevelLoad - start >= 27);
        Assert.Contains(Object.FindObjectsOfType<ChestBehaviour>(), c => c.chestType == ChestType.damage);

        // The truck lets the car come within 17 twice and pulls away; the third time it gives up,
        // and the car passes it in a lane clear of it.
        int approaches = 0;
        bool near = false;
        System.Func<bool> passed = () =>
        {
            float gap = truck.transform.position.z - Car.z;
            if (gap < 17 && !near) approaches++;
            near = gap < 17;
            int clear = truck.transform.position.x > 0 ? 0 : 3;
            if (truck.isEnd && !PlayerManager.instance.carMovement.death && PlayerManager.instance.carMovement.track != clear)
                Program.Swipe(clear == 0 ? "left" : "right");
            return gap < -1;
        };
        Assert.True(RunUntil(passed, 150));
        Assert.True(truck.isEnd);
        Assert.Equal(3, approaches);
        Assert.True(RunUntil(() => Gui.Completed.activeSelf, 4));
        // 25000 is the second mission's reward alone, because Play reset Cash to 0.
        Assert.Equal(25000, GameSettings.Cash);
        Assert.True(LevelsManager.Levels_Career[1].levelStatistic.IsRewardReceived);
    }

    [Fact]
    public void AnEscapeRunIsCompletedTwelveSecondsAfterThePursuitEnds()
    {
        Play(2, 3);
        // The escape run has three police cars, as the first mission does.
        Assert.True(RunUntil(() => Police.Length == 3, 25));
        Assert.True(RunUntil(() => !GamemodeManager.instance.bossActive, 4));
        // Completion must not come within 11.5 seconds of the pursuit ending, and must come within
        // the next second, which brackets the 12-second wait.
        Assert.False(RunUntil(() => Gui.Completed.activeSelf, 11.5f));
        Assert.True(RunUntil(() => Gui.Completed.activeSelf, 1));
        Assert.Equal(50000, GameSettings.Cash);

        Assert.True(Program.Tap("CompletedExit"));
        Engine.Frame();
        Assert.True(Program.Tap("Missions"));
        Assert.Equal("MISSION 3:", Engine.Objects.First(o => o.name == "MissionLabel").GetComponent<TextMesh>().text);
        // The third mission is not yet rewarded, so no Reward label shows on its panel.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Reward" && o.activeInHierarchy);
    }
}

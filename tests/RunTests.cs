/*
 * Covers the endless run and its traffic pool. LevelTest's constructor sets a new player's kept
 * values, seeds the world's random, selects endless mode, then loads the loading scene and runs
 * one second. It then keeps the PlayerManager that the level created. The helpers ChestAhead and
 * Crash take pooled objects and set them in front of the car, and each test starts from that
 * loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level test: an endless run of the first track, loaded through the loading scene as the game
/// loads it, with the run's kept values (cash, packs, tank) set as a new player's.
/// </summary>
public abstract class LevelTest : TestScene
{
    /// <summary>
    /// This is captured once in the constructor, so it still refers to the old PlayerManager if the
    /// level is reloaded.
    /// </summary>
    protected PlayerManager Run;

    protected LevelTest()
    {
        GameSettings.Cash = 0;
        GameSettings.health = 1;
        GameSettings.nitro = 0;
        GameSettings.gas = 1;
        GameSettings.totalGames = 0;
        FillGasButton.first_free_gas = false;
        WorldManager.rand = new System.Random(1);
        // Endless mode must be set before the loading scene starts, because that scene loads the
        // level for the current mode.
        LevelsManager.CurrentMode = LevelMode.Endless;
        Engine.StartScene("loadingScene");
        Engine.Run(1);
        Run = PlayerManager.instance;
    }

    protected Vector3 Car { get { return Run.player.transform.position; } }

    /// <summary>A pooled chest of that type set down ahead of the car in its lane.</summary>
    protected GameObject ChestAhead(ChestType type)
    {
        GameObject chest = ChestManager.instance.GetFree(type);
        // The chest is placed at the centre of the car's lane, 15 units ahead of it.
        chest.transform.position = new Vector3(CarMovement.TrackToX(Run.carMovement.track), 0.675f, Car.z + 15);
        chest.GetComponent<ChestBehaviour>().SetUpStacionaryBase();
        return chest;
    }

    /// <summary>A pooled truck standing ahead of the car in its lane: the car runs into it.</summary>
    protected void Crash()
    {
        MobManager.instance.generationOn = false;
        // Traffic is cleared, and a frame is run before the truck is taken, so only this truck is
        // in the road.
        MobManager.instance.RemoveAllMobs();
        Engine.Frame();
        Mob truck = MobManager.instance.trucksContainer.GetFree(true);
        truck.transform.position = new Vector3(Car.x, 0, Car.z + 10);
        Engine.Run(0.5f);
        // The truck is returned to its pool, so later traffic can use it again.
        MobManager.instance.trucksContainer.Discharge(truck);
    }

    protected static GameObject Named(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }
}

public class RunTests : LevelTest
{
    [Fact]
    public void AnEndlessRunGainsScoreAndSpeedChangesLaneMeetsChestsAndIsSavedOnExit()
    {
        Assert.Equal("level_fast_road", Application.loadedLevelName);
        float speed = Run.Speed;
        int score = PlayerManager.Score.value;
        Engine.Run(2);
        Assert.True(Run.Speed > speed);
        Assert.True(PlayerManager.Score.value > score);
        Assert.True(MobManager.instance.mobCount > 0);

        // The car starts in lane 2, so one right swipe reaches lane 3, whose x lies between 3.5
        // and 4.
        Program.Swipe("right");
        Engine.Run(1);
        Assert.Equal(3, Run.carMovement.track);
        Assert.InRange(Car.x, 3.5f, 4f);

        MobManager.instance.generationOn = false;
        MobManager.instance.RemoveAllMobs();
        score = PlayerManager.Score.value;
        GameObject gold = ChestAhead(ChestType.gold);
        Engine.Run(0.5f);
        Assert.False(gold.activeSelf);
        // Collecting the gold chest raises the score by at least ChestMultiplier, and the chest is
        // hidden.
        Assert.True(PlayerManager.Score.value >= score + PlayerManager.Score.ChestMultiplier);

        ChestAhead(ChestType.damage);
        Engine.Run(0.5f);
        // A damage chest leaves the car damaged but not wrecked, with damage between 0.1 and 0.99.
        Assert.InRange(Run.damage, 0.1f, 0.99f);

        score = PlayerManager.Score.value;
        Assert.True(Program.Tap("PauseButton"));
        Assert.True(Program.Tap("ExitToMenu"));
        Engine.Frame();
        Assert.Equal(LevelsManager.MainMenuName, Application.loadedLevelName);
        Assert.Equal(score, PlayerPrefs.GetInt("leaderBoard_score0"));
        // Cash started at 0, so the saved Cash equals the run's score.
        Assert.Equal(score, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalGames"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SwipesKeepTheCarWithinTheFourLanesAndABlockedCarKeepsItsLane()
    {
        MobManager.instance.generationOn = false;
        // Extra swipes stop at the edge lanes: three rights end on lane 3 and five lefts end on
        // lane 0.
        for (int i = 0; i < 3; i++) Program.Swipe("right");
        Assert.Equal(3, Run.carMovement.track);
        for (int i = 0; i < 5; i++) Program.Swipe("left");
        Assert.Equal(0, Run.carMovement.track);
        Engine.Run(1.5f);
        Assert.InRange(Car.x, -4f, -3.5f);

        // While steerBlock is set, a swipe leaves the lane unchanged.
        Run.carMovement.steerBlock = true;
        Program.Swipe("right");
        Assert.Equal(0, Run.carMovement.track);
    }

    [Fact]
    public void TheSpeedRampSlowsBandByBandAndStopsAt500()
    {
        // Display speed is Speed * 2.5: below 100 the ramp is 3.5 a second, from 250 to 300 it is
        // 0.15, and from 500 on there is none.
        Run.Speed = 39;
        Engine.Run(0.2f);
        // 39 shows as 97.5, below 100, so 0.2 seconds at 3.5 a second adds 0.7.
        Assert.Equal(39.7f, Run.Speed, 1);
        Run.Speed = 100;
        Engine.Run(2);
        // 100 shows as 250, so 2 seconds at 0.15 a second adds 0.3.
        Assert.Equal(100.3f, Run.Speed, 1);
        Run.Speed = 200;
        Engine.Run(1);
        // 200 shows as 500, so the speed does not change.
        Assert.Equal(200f, Run.Speed);
    }

    [Fact]
    public void PassedTrafficGoesBackToItsPoolsAndTheWorldMovesItsPassedNodeAhead()
    {
        Engine.Run(2);
        MobManager mobs = MobManager.instance;
        Assert.True(mobs.mobCount > 0);
        Assert.All(mobs.trucksContainer.mobsInUse.Concat(mobs.semiTrucksContainer.mobsInUse),
            m => Assert.Equal(CarMovement.TrackToX(CarMovement.XToTrack(m.transform.position.x)), m.transform.position.x));
        mobs.generationOn = false;
        mobs.RemoveAllMobs();
        Engine.Frame();
        Assert.Equal(0, mobs.mobCount);
        Assert.Equal(3, mobs.trucksContainer.mobsDischarged.Count);
        Assert.Equal(3, mobs.semiTrucksContainer.mobsDischarged.Count);
        // After clearing, the pools hold 3 trucks, 3 semis and 6 trailers split between the two
        // trailer containers.
        Assert.Equal(6, mobs.trailersContainer.mobsDischarged.Count + mobs.droppingTrailersContainer.mobsDischarged.Count);
        Assert.All(mobs.trucksContainer.mobsDischarged, m => Assert.False(m.GFX.activeSelf));

        GameObject first = WorldManager.instance.currentNode;
        Run.player.transform.position = new Vector3(Car.x, Car.y, 215);
        Engine.Frame();
        // Moving the car to z 215 makes the world move the node it passed to z 630, and the node
        // at z 210 becomes currentNode.
        Assert.Equal(630f, first.transform.position.z);
        Assert.Equal(210f, WorldManager.instance.currentNode.transform.position.z);
    }

    [Fact]
    public void TrafficBehindAPoliceCarStillFollowsThePlayersSpeed()
    {
        MobManager mobs = MobManager.instance;
        mobs.generationOn = false;
        mobs.RemoveAllMobs();
        Engine.Frame();
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        // The private spawners are called by reflection so that exactly one police car and one
        // truck are on the road.
        typeof(MobManager).GetMethod("AddPolice", flags).Invoke(mobs, new object[] { 2, 1f });
        typeof(MobManager).GetMethod("AddTruck", flags).Invoke(mobs, new object[] { 3, false, false, 1f });
        Engine.Frame();
        MoveItForward truck = mobs.trucksContainer.mobsInUse.Single().GFX.GetComponent<MoveItForward>();
        float velocity = truck.velocity;
        Run.Speed += 1000;
        Engine.Frame();
        // Raising the player's speed raises the truck's velocity within one frame, even with the
        // police car present.
        Assert.True(truck.velocity > velocity);
    }

    [Fact]
    public void ATimeShiftSpendsOneChargeATapAndSlowsTimeUntilItEnds()
    {
        PlayerSettings.time_shift = 3;
        Assert.True(Program.Tap("timeShift"));
        Assert.True(Program.Tap("timeShift"));
        // The second tap during a shift spends no charge, so 3 falls only to 2.
        Assert.Equal(2, PlayerSettings.time_shift);
        Assert.Equal(0.5f, Time.timeScale);
        Engine.Run(2.5f);
        Assert.Equal(1f, Time.timeScale);

        // A crash hides the button mid-shift; after the repair it spends the last charge.
        GameSettings.health = 1;
        Assert.True(Program.Tap("timeShift"));
        Crash();
        Assert.True(Program.Tap("Repair"));
        Engine.Run(1);
        Assert.True(Program.Tap("timeShift"));
        // The tap before the crash spent one charge and the tap after the repair spent the last,
        // so 2 falls to 0.
        Assert.Equal(0, PlayerSettings.time_shift);
    }
}

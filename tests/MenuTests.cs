/*
 * Tests of the main menu scene. Each test starts the first scene with Menu, finds objects by name
 * among Engine.Objects, taps them with Program.Tap and checks which named objects are active,
 * TextMesh texts, PlayerPrefs and static settings. Some tests set private statics by reflection
 * (_stars_BestScore, _Score) before the menu is built, so that locks, stars and scores start from
 * known values. Other tests cover loading into a level and back, ad requests on return, game-mode
 * loading and a quit check.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The main menu scene as the start builds it, driven by taps.</summary>
public class MenuTests : TestScene
{
    /// <summary>
    /// Starts the first scene and runs one frame before any check, so the scene's first frame has
    /// already run.
    /// </summary>
    static void Menu()
    {
        Engine.StartScene(Scenes.First);
        Engine.Frame();
    }

    /// <summary>
    /// First throws when no object has the name, which fails the test. It returns the first match,
    /// whether or not it is active.
    /// </summary>
    static GameObject Find(string name) { return Engine.Objects.First(o => o.name == name); }
    /// <summary>
    /// True when any object with that name is active in the hierarchy, so inactive duplicates do
    /// not hide an active one.
    /// </summary>
    static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy); }
    static string TextOf(string name) { return Find(name).GetComponent<TextMesh>().text; }

    static void Tap(params string[] names)
    {
        // The name is passed as the assertion message, so a failed tap reports which button could
        // not be tapped.
        foreach (string name in names) Assert.True(Program.Tap(name), name);
    }

    [Fact]
    public void ScreensChangeAndBackReturnsWhereSetBackSaid()
    {
        GameSettings.Cash = 0;
        Menu();
        var camera = MainMenuCamera.instance.transform;
        Tap("BoosterPacks");
        Assert.True(Shown("GarageTitle") && !Shown("MainTitle"));
        // Right after the tap the camera is on its way, between x 1 and 29. After five seconds it
        // has settled within 29.9 to 30.
        Assert.InRange(camera.position.x, 1f, 29f);
        Engine.Run(5);
        Assert.InRange(camera.position.x, 29.9f, 30);

        // The bill short of cash sends to the gold store and names the garage for Back.
        Tap("PayBill");
        Assert.True(Shown("StoresTitle") && Shown("MoreGold") && !Shown("MoreHealth") && !Shown("GarageTitle"));
        Tap("BackStores");
        Assert.True(Shown("GarageTitle") && !Shown("StoresTitle"));
        Tap("BackGarage");
        Assert.True(Shown("MainTitle") && !Shown("GarageTitle"));

        // Called with true, the camera lands on x 90 at once, with no time run.
        MainMenuControler.instance.ChangeMenuCamera(MainMenuControler.instance.MissionMenu.id, true);
        Assert.Equal(90f, camera.position.x);
        Assert.True(Shown("MissionsTitle") && !Shown("MainTitle"));
    }

    [Fact]
    public void ALockedEndlessLevelIsRefusedAndLevelZeroIsAlwaysOpen()
    {
        // The private star total is set to 0 before the menu is built, so level 2 shows as locked.
        typeof(GameSettings).GetField("_stars_BestScore", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        Menu();
        Tap("Level2");
        Assert.True(Shown("LevelLocked") && Shown("Chosen2") && !Shown("Chosen0"));
        // Play cannot be tapped while the chosen level is locked, and the unlock price reads
        // 100000.
        Assert.False(Program.Tap("Play"));
        Assert.Equal("100000", TextOf("UnlockFor"));
        // The star row shows all five stars for level 2 but three for level 1.
        Assert.Equal(5, Enumerable.Range(0, 5).Count(i => Shown("Star" + i)));
        Tap("Level1");
        Assert.Equal(3, Enumerable.Range(0, 5).Count(i => Shown("Star" + i)));

        LevelsManager.Levels_Endless[2].SetLevel_accesible();
        Tap("Level2");
        Assert.True(Shown("Play") && !Shown("LevelLocked"));
        Tap("Level0", "Play");
        // Play records level 0 as the previous level and counts one attempt on it.
        Assert.Same(LevelsManager.Levels_Endless[0], GameSettings.previousLevel);
        Assert.Equal(1, LevelsManager.Levels_Endless[0].levelStatistic.Attempts);
    }

    [Fact]
    public void TheRoadSwitchKeepsTheStormDrainsLockedUntilOpened()
    {
        Play.level = 0;
        typeof(GameSettings).GetField("_stars_BestScore", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        Menu();
        Tap("Road");
        Assert.Equal("STORM DRAIN locked", TextOf("RoadName"));
        // Tapping PlayRoad on a locked road reloads the menu scene instead of starting the road.
        Tap("PlayRoad");
        Assert.Equal(Scenes.First, Application.loadedLevelName);
        // The main Play runs the level the choosers mark, not the locked road.
        Assert.True(Shown("Chosen0"));
        Tap("Play");
        Assert.Same(LevelsManager.Levels_Endless[0], GameSettings.previousLevel);

        LevelsManager.Levels_Endless[2].SetLevel_accesible();
        Menu();
        // In the fresh menu two Road taps are needed to reach the storm drain, which now shows no
        // "locked" suffix and no locker.
        Tap("Road", "Road");
        Assert.Equal("STORM DRAIN", TextOf("RoadName"));
        Assert.False(Shown("RoadLocker"));
        Tap("PlayRoad");
        Assert.Same(LevelsManager.Levels_Endless[2], GameSettings.previousLevel);
    }

    [Fact]
    public void PlayGoesThroughLoadingAndTheLastingThingsSleepInMenusAndWakeInLevels()
    {
        Menu();
        Assert.True(Shown("MenuMusic") && !Shown("GuiTop"));
        Tap("QuickStart");
        // QuickStart goes to loadingScene first. After one second the level is loaded, the level
        // GUI shows and the menu music hides.
        Assert.Equal("loadingScene", Application.loadedLevelName);
        Assert.True(Shown("MenuMusic") && !Shown("GuiTop"));
        Engine.Run(1);
        Assert.Equal("level_fast_road", Application.loadedLevelName);
        Assert.True(Shown("GuiTop") && !Shown("MenuMusic"));

        Program.Load(Scenes.First);
        Assert.True(Shown("MenuMusic") && !Shown("GuiTop"));
        // After returning to the menu there is still exactly one LevelThings, so reloading does
        // not create a duplicate.
        Assert.Single(Engine.Objects, o => o.name == "LevelThings");
    }

    [Fact]
    public void TheMusicSwitchIsStoredAndTheMenuMusicFollowsIt()
    {
        Menu();
        var music = Find("MenuMusic").GetComponent<AudioSource>();
        Assert.True(music.enabled && !music.mute);
        Tap("Settings", "MusicButton");
        // The default passed to GetInt is the opposite of the expected value, so the check passes
        // only if a value was really stored. The same holds on the second check.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
        Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
        Assert.True(!music.enabled && music.mute);
        Tap("MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
        Assert.True(music.enabled && !music.mute);
    }

    [Fact]
    public void SettingsHideTheTipsAndResetClearsProgressAndRedrawsTheCar()
    {
        Menu();
        var car = Find("CarStand").GetComponent<MainMenu_CarControler>().currentCarObject;
        Assert.NotNull(car);
        Tap("Settings");
        Assert.True(Shown("SettingsTitle") && !Shown("Tips"));
        PlayerPrefs.SetInt("totalScore", 500);
        Tap("ResetProgress");
        Assert.False(PlayerPrefs.HasKey("totalScore"));
        // The old car object tests false through the Unity object bool conversion once it has been
        // destroyed. A new car then stands in its place.
        Assert.False(car);
        Assert.NotNull(Find("CarStand").GetComponent<MainMenu_CarControler>().currentCarObject);
        Tap("SettingsClose");
        Assert.True(Shown("Tips") && !Shown("SettingsTitle"));
    }

    [Fact]
    public void TipsWrapNoticesShowOneAtATimeAndPostedPromptsStayHidden()
    {
        // postedus 1 hides PostModes while Post10k shows. videosAnnuled starts at 0 so that its
        // increase can be seen.
        PlayerSettings.postedus = 1;
        PlayerSettings.afterk = 0;
        GameSettings.videosAnnuled = 0;
        Menu();
        Assert.True(!Shown("PostModes") && Shown("Post10k"));
        Tap("NextTip");
        Assert.True(Shown("Tip1") && !Shown("Tip0"));
        // There are three tips: two more taps from Tip1 wrap round to Tip0.
        Tap("NextTip", "NextTip");
        Assert.True(Shown("Tip0") && !Shown("Tip2"));

        Assert.True(Shown("Notice0") && !Shown("Notice1"));
        Tap("NextNotice");
        Assert.True(Shown("Notice1") && !Shown("Notice0"));
        Assert.Equal(0, GameSettings.videosAnnuled);
        // The NextNotice tap past the last notice adds one to videosAnnuled and hides the
        // notifications.
        Tap("NextNotice");
        Assert.Equal(1, GameSettings.videosAnnuled);
        Assert.False(Shown("Notifications"));
    }

    [Fact]
    public void ResultsShowTheRunAddARecordToTheTotalAndGrantItsAchievement()
    {
        // Achievements 11 to 13 are cleared so that the one granted for this record can be seen.
        for (int i = 11; i <= 13; i++) Achievements.ListOfAchievements[i].have = false;
        PlayerSettings.totalScore = 9800;
        PlayerSettings.score = 300;
        typeof(PlayerManager.Score).GetField("_Score", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 300.0);
        PlayerSettings.isScoreRecord = true;
        PlayerSettings.isSpeedRecord = false;
        PlayerSettings.doublePack = 0;
        PlayerSettings.onLevel_gold = 30;
        PlayerPrefs.SetInt("ooLG", 120);
        Menu();
        Tap("Results");
        Assert.Equal(new[] { "Badge3" }, Enumerable.Range(0, 6).Where(i => Shown("Badge" + i)).Select(i => "Badge" + i));
        Assert.Equal("300", TextOf("RunScore"));
        // The total is 9800 plus the 300 run score, or 10100, shown as "10.100" and stored in
        // totalScore.
        Assert.Equal("10.100", TextOf("TotalScore"));
        Assert.Equal(10100, PlayerPrefs.GetInt("totalScore", 0));
        // 10100 earns achievement 11 but not 12.
        Assert.True(Achievements.ListOfAchievements[11].have && !Achievements.ListOfAchievements[12].have);
        Assert.Equal("30", TextOf("RunGold"));
        // Total gold is the 120 already stored in ooLG plus the 30 from this run, which gives 150,
        // and it is written back.
        Assert.Equal("150", TextOf("TotalGold"));
        Assert.Equal(150, PlayerPrefs.GetInt("ooLG", 0));
        Assert.Equal("300", TextOf("EarnedCash"));
        Assert.True(Shown("RecordScreen") && !Shown("ShareScreen"));
    }

    [Fact]
    public void ARunCountsEachChestItPicksUpFromZeroAndResultsShowThem()
    {
        PlayerSettings.onLevel_gold = 30;
        PlayerSettings.onLevel_boost = 26;
        // A fixed seed makes the level's random generation repeat between runs.
        WorldManager.rand = new System.Random(1);
        Menu();
        Tap("QuickStart");
        Engine.Run(1);
        // Both counters were set to 30 and 26 before the run, and they read 0 once the level has
        // started.
        Assert.Equal(0, PlayerSettings.onLevel_gold + PlayerSettings.onLevel_boost);
        foreach (ChestType type in new[] { ChestType.gold, ChestType.boost })
        {
            Vector3 car = PlayerManager.instance.player.transform.position;
            GameObject chest = ChestManager.instance.GetFree(type);
            // Each chest is placed 15 units ahead of the car in its lane, fixed there, and given
            // half a second to be driven into.
            chest.transform.position = new Vector3(car.x, 0.675f, car.z + 15);
            chest.GetComponent<ChestBehaviour>().SetUpStacionaryBase();
            Engine.Run(0.5f);
        }
        Assert.True(PlayerSettings.onLevel_gold >= 1 && PlayerSettings.onLevel_boost >= 1);
        int gold = PlayerSettings.onLevel_gold, boost = PlayerSettings.onLevel_boost;
        // Leaving through pause to the menu, plus one frame, and then opening Results must show
        // the counts the run ended with.
        Tap("PauseButton", "ExitToMenu");
        Engine.Frame();
        Tap("Results");
        Assert.Equal(gold.ToString(), TextOf("RunGold"));
        Assert.Equal(boost.ToString(), TextOf("RunBoost"));
    }

    [Fact]
    public void AMissionOpensOnceThePreviousRewardIsReceived()
    {
        GameSettings.LastCareerLevelPlayed = 0;
        Menu();
        Tap("Missions");
        Assert.Equal("Outrun The Cops!", TextOf("MissionName"));
        Assert.Equal("15000", TextOf("RewardValue"));
        Assert.True(Shown("PlayMission") && !Shown("MissionLeft"));
        Tap("MissionRight");
        Assert.True(Shown("MissionLocked") && !Shown("PlayMission"));

        // Completing mission 0 opens mission 2. Its label reads "MISSION 2:" and it can be played.
        GameSettings.SetCareerLevelCompleted(0);
        Tap("BackMissions", "Missions");
        Assert.Equal("MISSION 2:", TextOf("MissionLabel"));
        Assert.True(Shown("PlayMission") && !Shown("MissionLocked"));
        Tap("MissionLeft");
        // The first mission's reward no longer shows once it has been received.
        Assert.False(Shown("Reward"));
        Tap("MissionRight", "PlayMission");
        // Playing mission 2 records career level 1 both as the previous level and as the last one
        // played.
        Assert.Same(LevelsManager.Levels_Career[1], GameSettings.previousLevel);
        Assert.Equal(1, GameSettings.LastCareerLevelPlayed);
    }

    [Fact]
    public void ANewlyOwnedPlateIsAnnouncedAndTheCurrentPlateShowsOnTheCar()
    {
        LicensePlatesManager.NewLicensePlates.Clear();
        Menu();
        var plate = LicensePlatesManager.ListOfLicensePlates[1];
        plate.acces = false;
        plate.SetPossesion();
        // Taking a plate adds it to the new-plates list, makes it current and stores licenpp1 as
        // 1. Taking it again adds no second entry.
        Assert.Equal(new[] { plate }, LicensePlatesManager.NewLicensePlates);
        Assert.Same(plate, LicensePlatesManager.currentPlate);
        Assert.Equal(1, PlayerPrefs.GetInt("licenpp1", 0));
        plate.SetPossesion();
        Assert.Single(LicensePlatesManager.NewLicensePlates);

        Tap("BoosterPacks");
        Assert.Empty(LicensePlatesManager.NewLicensePlates);
        // Opening the garage empties the new-plates list and leaves two NewPlates objects with
        // renderers.
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "NewPlates" && o.GetComponent<MeshRenderer>() != null));
        Assert.True(Shown("PlateFront"));
        LicensePlate.ChangePlate(LicensePlatesManager.ListOfLicensePlates[0]);
        // The front plate hides for plate 0 and shows again for plate 1.
        Assert.False(Shown("PlateFront"));
        LicensePlate.ChangePlate(plate);
        Assert.True(Shown("PlateFront"));

        // The hidden plate stays hidden when the garage's car first shows in a new menu.
        LicensePlatesManager.currentPlate = LicensePlatesManager.ListOfLicensePlates[0];
        Program.Load(Scenes.First);
        Tap("BoosterPacks");
        Assert.False(Shown("PlateFront"));
    }

    [Fact]
    public void TheFullScreenAdIsAskedOnReturnsToTheMenuButNotOfAPaidUser()
    {
        Menu();
        PlayerSettings.summary = true;
        foreach (bool paid in new[] { false, true })
        {
            GameSettings.IsPaidUser = paid;
            PlayHavenManager.Sent.Clear();
            // Eight returns to the menu must ask for the fullscreen_start ad for an unpaid user,
            // and never for a paid one.
            for (int i = 0; i < 8; i++) Program.Load(Scenes.First);
            Assert.Equal(!paid, PlayHavenManager.Sent.Any(s => s.Contains("fullscreen_start")));
        }
    }

    [Fact]
    public void GameModesSkipLockedOnesAndThePirateCheckQuitsOnlyAnUnpaidNewPlayer()
    {
        PlayerSettings.planeDefeatNumber = 0;
        PlayerSettings.leaderBoard_score[0] = 1999;
        PlayerPrefs.SetInt("GameMode", (int)GameModes.Dropping);
        GameModeList.load();
        // With no plane defeats and a best score of 1999, the saved Dropping mode falls back to
        // Normal and 0 is written back. At 2000 the saved Dropping mode is kept.
        Assert.Equal(GameModes.Normal, GameModeList.GameMode);
        Assert.Equal(0, PlayerPrefs.GetInt("GameMode", -1));
        PlayerSettings.leaderBoard_score[0] = 2000;
        PlayerPrefs.SetInt("GameMode", (int)GameModes.Dropping);
        GameModeList.load();
        Assert.Equal(GameModes.Dropping, GameModeList.GameMode);
        PlayerSettings.planeDefeatNumber = 20;
        GameModeList.NextMode();
        Assert.True(GameModeList.GameModeIsUnlocked());

        PlayerSettings.totalGames = 9;
        PlayerSettings.isBuyed = 1;
        // With nine games, a bought copy at 50000 and an unpaid one at 40000 do not request a
        // quit. Unpaid at 40001 does.
        FuckYouUglyPirates.Check(50000);
        PlayerSettings.isBuyed = 0;
        FuckYouUglyPirates.Check(40000);
        Assert.False(Engine.QuitRequested);
        FuckYouUglyPirates.Check(40001);
        Assert.True(Engine.QuitRequested);
    }
}

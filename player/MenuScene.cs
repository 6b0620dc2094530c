/*
 * Builds the main menu scene in code. It starts with one input camera and the objects kept across
 * scenes. Four screen markers are then placed 30 units apart on x, and the camera manager gets
 * them in the same index order. Each marker's screen root is filled with its buttons and panels
 * through the Label, Pack, Toggle, Notice and Gains helpers. Buttons in different screens are
 * linked by reference, such as Missions to the mission panel and Quick Start to the first road
 * chooser and Play. The build ends by adding the shop and social screens and then hiding the
 * settings and results panels.
 */
using UnityEngine;

/// <summary>
/// The main menu scene (LevelsManager.MainMenuName). The input camera carries MainMenuCameraManager
/// and moves between the screen markers "0Main", "1Garage", "2Stores", "3Missions" (each a
/// MenuCamera 30 units apart, its screen root 10 units in front); a hidden screen's root is inactive.
/// Each Play button (main screen, road switch, missions panel) runs the level its screen shows with Level.Run.
/// </summary>
public static partial class Scenes
{
    static void MainMenu()
    {
        Container();
        var camera = InputCamera("MenuCamera");

        // Lasting objects: music and the GUI camera woken in levels, ads, analytics, the shop (the ad
        // keeper KeepOnePlayHaven is on SocialButtons' "Ads" object: one per start).
        var things = Add<KeepLiveLevelThings>("LevelThings");
        var music = Text("MenuMusic", things.transform, "MENU MUSIC").gameObject.AddComponent<AudioSource>();
        // This MusicInLevel is given level = false.
        music.gameObject.AddComponent<MusicInLevel>().level = false;
        things.mainMenuSound = music;
        var guiCamera = Add<Camera>("GuiCamera", things.transform).gameObject;
        var orto = guiCamera.AddComponent<FixOrto>();
        // One marker text each for the top and bottom edges of the GUI camera, given to FixOrto.
        orto.top = new[] { Text("GuiTop", guiCamera.transform, "GUI TOP").gameObject };
        orto.down = new[] { Text("GuiBottom", guiCamera.transform, "GUI BOTTOM").gameObject };
        // The GUI camera is listed among the objects KeepLiveLevelThings manages.
        things.ThingsToManage.Add(guiCamera);
        Add<AdManager>("AdManager");
        Add<KeepSWRVEOnLoad>("SWRVE");
        Add<chartboostMgr>("Chartboost");
        Add<flurryM>("FlurrySession");
        var rev = Add<revM>("RevMob");
        rev.cube = Obj("AdCube", rev.transform);
        // Built without a parent, made into a prefab and handed to revM as a transform.
        var retry = Obj("AdRetry");
        Text("AdRetryText", retry.transform, "SEE THE STORE");
        rev.retry = retry.transform;
        Engine.MakePrefab(retry);
        Add<ShopController>("ShopController");
        Add<FuckYouUglyPirates>("PiracyCheck");

        // Screens.
        Transform main, garage, stores, missions;
        // Markers sit at x = 0, 30, 60 and 90. The roots are named by dropping the leading digit,
        // so "0Main" gives "MainScreen".
        var mainMarker = Marker("0Main", "main_menu", 0, "MAIN MENU", out main);
        var garageMarker = Marker("1Garage", "garage", 30, "GARAGE", out garage);
        var storesMarker = Marker("2Stores", "stores", 60, "STORES", out stores);
        var missionsMarker = Marker("3Missions", "missions", 90, "MISSIONS", out missions);
        var cameras = camera.AddComponent<MainMenuCameraManager>();
        cameras.camera = camera;
        // The array order matches the marker digits, so currentCameraIndex 0 selects the main
        // screen.
        cameras.cameras = new[] { mainMarker.gameObject, garageMarker.gameObject, storesMarker.gameObject, missionsMarker.gameObject };
        cameras.currentCameraIndex = 0;

        var menu = Add<MainMenuControler>("MenuController");
        menu.Garage = garageMarker;
        menu.Stores = storesMarker;
        menu.MissionMenu = missionsMarker;
        // Score and cash start as empty text on the main screen's top corners, at ±6, below the
        // title at y 4.5.
        menu.totalScoreText = Text("TotalScore", main, "", -6, 4);
        menu.cashText = Text("Cash", main, "", 6, 4);

        // Main screen: endless level choice, its locks and the Play button.
        var open = Add<LockerLevel>("LevelOpen", main);
        open.unlocked = true;
        var play = Button<Play>("Play", open.transform, -4, 1);
        Label(play, "PLAY");
        var locked = Add<LockerLevel>("LevelLocked", main);
        locked.unlockForText = Text("UnlockFor", locked.transform, "", -4, 1);
        locked.starsToUnlockNeeded = Add<StarsInMenu>("StarsNeeded", locked.transform);
        locked.starsToUnlockNeeded.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
            locked.starsToUnlockNeeded.stars[i] = Text("Star" + i, locked.starsToUnlockNeeded.transform, "*").gameObject;
        string[] roads = { "FAST ROAD", "NIGHT", "STORM DRAINS" };
        // Created before the loop so Quick Start can refer to it. The loop reuses it for i = 0.
        var level0 = Button<LevelChooser>("Level0", main, -6, 2);
        for (int i = 0; i < 3; i++)
        {
            // Choosers for i = 0, 1 and 2 stand at x = -6, -4 and -2. Each id indexes roads for
            // its label.
            var chooser = i == 0 ? level0 : Button<LevelChooser>("Level" + i, main, -6 + 2 * i, 2);
            chooser.id = i;
            Label(chooser, roads[i]);
            chooser.frame = Text("Chosen" + i, chooser.transform, "[CHOSEN]").gameObject;
        }
        var quick = Button<MultipleButton>("QuickStart", main, 0, 0);
        // Holds the first road chooser and the main Play button, in that order.
        quick.buttons = new MenuButton[] { level0, play };
        Label(quick, "QUICK START");

        // The older two-road switch with its own Play button, covered by its locker while locked.
        var road = Button<LevelChoose>("Road", main, -6, 0);
        road.level = Text("RoadName", road.transform);
        var playRoad = Button<Play>("PlayRoad", main, -4, 0);
        playRoad.road = true;
        Label(playRoad, "PLAY ROAD");
        // Placed on the same spot as PLAY ROAD.
        road.locker = Button<Touchable>("RoadLocker", main, -4, 0).gameObject;
        // Local z -1 brings the locker one unit nearer the marker's camera, which stands 10 units
        // behind the root, so the locker covers PLAY ROAD.
        road.locker.transform.localPosition = new Vector3(-4, 0, -1);
        Label(road.locker.GetComponent<Touchable>(), "LOCKED");

        var mode = Button<GameModeButton>("GameMode", main, 2, 2);
        mode.info = Text("ModeInfo", mode.transform, "GAME MODE");
        // The icons follow this order: normal, dropping trucks, airport.
        mode.icons = new[] { Text("ModeNormal", mode.transform, "NORMAL").gameObject, Text("ModeDropping", mode.transform, "DROPPING TRUCKS").gameObject, Text("ModeAirport", mode.transform, "AIRPORT").gameObject };
        mode.locked = Obj("ModeLocked", mode.transform);

        // Its mission panel is assigned near the end, once the panel is built.
        var next = Button<NextMissionMenu>("Missions", main, 4, 2);
        Label(next, "MISSIONS");
        Label(Pack("BoosterPacks", main, 6, 2, PackTypeForCoins.BOOSTER_PACKS, "booster_packs"), "BOOSTER PACKS");
        Label(Pack("Store", main, 4, 1, PackTypeForCoins.GOOLD, "gold_store"), "STORE");

        // Tips, notices and the share prompts that hide once posted.
        var tips = Add<TipsList>("Tips", main);
        tips.tips = new[] { Text("Tip0", tips.transform, "TIP: SWIPE LEFT OR RIGHT TO CHANGE LANE").gameObject, Text("Tip1", tips.transform, "TIP: SWIPE UP FOR NITRO").gameObject, Text("Tip2", tips.transform, "TIP: OPEN CHESTS FOR GOLD").gameObject };
        var nextTip = Button<NextTip>("NextTip", main, -6, -1);
        nextTip.SWRVE_NamedEvent = "tips";
        Label(nextTip, "NEXT TIP");
        var notices = Add<Notification>("Notifications", main);
        // Only the second notice is flagged as the video notice.
        notices.notices = new[] { Notice(notices.transform, 0, "WELCOME, DRIVER!", false), Notice(notices.transform, 1, "NO VIDEO TO WATCH NOW", true) };
        // The two share prompts differ only in turnoff's us flag, which is set on the first.
        Text("PostModes", main, "SHARE: NEW GAME MODES").gameObject.AddComponent<turnoff>().us = true;
        Text("Post10k", main, "SHARE: 10000 POINTS").gameObject.AddComponent<turnoff>();

        // Settings: music switch and progress reset; opening it hides the tips.
        var settings = Obj("SettingsPanel", main);
        Text("SettingsTitle", settings.transform, "SETTINGS");
        var musicButton = Button<ButtonSwitcher>("MusicButton", settings.transform, 2, -4);
        musicButton.on = Text("MusicOn", musicButton.transform, "MUSIC ON").gameObject;
        musicButton.off = Text("MusicOff", musicButton.transform, "MUSIC OFF").gameObject;
        // MusicONOFF is handed the settings' music switch.
        Add<MusicONOFF>("Music").button = musicButton;
        Label(Button<TestReset>("ResetProgress", settings.transform, 0, -4), "RESET PROGRESS");
        var hide = settings.AddComponent<HiddeOtherOnEnable>();
        hide.objects = new[] { tips.gameObject };
        // An empty array, not null, so nothing is shown when settings open.
        hide.objectsToShow = new GameObject[0];
        // Opened by a SETTINGS button at (6, -3) on the main screen and closed by a button at (6,
        // -4) inside the panel.
        Toggle("Settings", main, 6, -3, "SettingsClose", 6, -4, settings);

        // Results of the last run.
        var results = Obj("ResultsPanel", main);
        Text("ResultsTitle", results.transform, "RESULTS");
        var sum = results.AddComponent<summary>();
        sum.LeaderBoardsText = new TextMesh[5];
        // Five leaderboard lines, Top0 to Top4.
        for (int i = 0; i < 5; i++) sum.LeaderBoardsText[i] = Text("Top" + i, results.transform);
        sum.lastSpeed = Text("LastSpeed", results.transform).gameObject.AddComponent<VelocityText>();
        sum.topSpeed = Text("TopSpeed", results.transform).gameObject.AddComponent<VelocityText>();
        sum.score = Text("RunScore", results.transform);
        string[] badges = { "TRY AGAIN", "GOOD RUN", "GREAT RUN", "NEW SCORE RECORD", "NEW SPEED RECORD", "SCORE AND SPEED RECORDS" };
        sum.great = new GameObject[6];
        // Badge i shows badges[i]; six texts for six entries.
        for (int i = 0; i < 6; i++) sum.great[i] = Text("Badge" + i, results.transform, badges[i]).gameObject;
        // Type 0 with the "Run" prefix and type 1 with "Total" give separate text sets, such as
        // RunGold and TotalGold.
        Gains("RunGains", results.transform, "Run", 0);
        Gains("AllGains", results.transform, "Total", 1);
        var earned = Add<NotificationScore>("Earned", results.transform);
        earned.cash = Text("EarnedCash", earned.transform);
        earned.freeCash = Text("FreeCash", earned.transform, "0");
        earned.Record_screen = Text("RecordScreen", earned.transform, "CASH EARNED").gameObject;
        earned.Share_screen = Text("ShareScreen", earned.transform, "SHARE YOUR SCORE").gameObject;
        Toggle("Results", main, 6, 1, "ResultsClose", 4, -4, results);

        // Garage: the car on show (its stand on the marker, so it stays found while the screen is
        // hidden), its plate, the new plates, nitro, shield and the bill.
        Add<MainMenu_CarControler>("CarStand", garageMarker.transform).transform.localPosition = new Vector3(0, 0, 10);
        var plate = Add<LicensePlate>("CarPlate", garage, 0, -1);
        var plateFront = Text("PlateFront", plate.transform, "PLATE");
        plateFront.gameObject.AddComponent<MeshRenderer>();
        // The plate's array holds only the front text, which has a renderer.
        plate.licensePlates = new[] { plateFront.gameObject };
        var newPlates = Obj("NewPlates", garage, 3, 1);
        newPlates.AddComponent<MeshFilter>();
        newPlates.AddComponent<MeshRenderer>();
        newPlates.AddComponent<NewLicensePlatesArray>();
        Label(Pack("BuyNitro", garage, -4, -3, PackTypeForCoins.BOOST, "add_nitro"), "NITRO 500");
        Label(Pack("BuyShield", garage, -2, -3, PackTypeForCoins.SHIELD, "add_shield"), "SHIELD 1000");
        var bill = Button<GameplayFlowButton>("PayBill", garage, 2, -3);
        bill.type = GameplayFlowButton.GameplayFlowButtonType.PayBill;
        bill.SWRVE_NamedEvent = "pay_bill";
        Label(bill, "PAY BILL 10000");
        Label(Button<Back>("BackGarage", garage, -6, -4), "BACK");

        // Stores: MorePacks on the (always active) marker, and the windows it opens on the screen.
        var packs = storesMarker.gameObject.AddComponent<MorePacks>();
        packs.MoreGold = Text("MoreGold", stores, "MORE GOLD").gameObject;
        packs.MoreHealth = Text("MoreHealth", stores, "MORE HEALTH").gameObject;
        packs.MoreSmartestDeals = Text("SmartestDeals", stores, "SMARTEST DEALS").gameObject;
        // All three store windows start hidden.
        packs.MoreGold.SetActive(false);
        packs.MoreHealth.SetActive(false);
        packs.MoreSmartestDeals.SetActive(false);
        var backStores = Button<Back>("BackStores", stores, -6, -4);
        Label(backStores, "BACK");
        // The store's BACK button also carries the ChangeMenu_ByActive that MorePacks is given.
        packs.back = new[] { backStores.gameObject.AddComponent<ChangeMenu_ByActive>() };

        // Missions: the career mission panel and its arrows.
        var panel = Add<MissionPanel>("MissionPanel", missions);
        panel.MissonLabel = Text("MissionLabel", panel.transform, "", 0, 3);
        panel.MissonName = Text("MissionName", panel.transform, "", 0, 2);
        panel.MissionSplash = new GameObject[3];
        for (int i = 0; i < 3; i++) panel.MissionSplash[i] = Text("Splash" + i, panel.transform, "MISSION " + (i + 1) + " PICTURE").gameObject;
        panel.Reward = Text("Reward", panel.transform, "REWARD").gameObject;
        // A child of the Reward text.
        panel.RewardValue = Text("RewardValue", panel.Reward.transform);
        panel.Locked = Text("MissionLocked", panel.transform, "LOCKED: GET THE PREVIOUS REWARD").gameObject;
        panel.SuperLocker = Text("ComingSoon", panel.transform, "COMING SOON").gameObject;
        panel.PlayButton = Button<Play>("PlayMission", panel.transform, 0, -2).gameObject;
        // This Play button is given the mission panel, unlike the main Play, which gets nothing,
        // and PLAY ROAD, which gets road = true.
        panel.PlayButton.GetComponent<Play>().mission = panel;
        Label(panel.PlayButton.GetComponent<Play>(), "PLAY MISSION");
        panel.NextLeft = Button<MissionChooseNext>("MissionLeft", panel.transform, -4, -2);
        Label(panel.NextLeft, "<");
        panel.NextRight = Button<MissionChooseNext>("MissionRight", panel.transform, 4, -2);
        // Only the right arrow sets right; the left arrow keeps the default.
        panel.NextRight.right = true;
        Label(panel.NextRight, ">");
        // Links the main screen's MISSIONS button to this panel.
        next.mp = panel;
        Label(Button<Back>("BackMissions", missions, -6, -4), "BACK");

        ShopScreens(main, garage, stores);
        SocialButtons(main);
        // Hidden only now, after their contents and open/close buttons are wired.
        settings.SetActive(false);
        results.SetActive(false);
    }

    /// <summary>A screen's camera marker (where the camera stands) and the screen's root in front of it.</summary>
    static MenuCamera Marker(string name, string eventName, float x, string title, out Transform root)
    {
        var marker = Add<MenuCamera>(name);
        // The marker stands 10 behind its x, and its root is 10 forward of it, so each root lands
        // at z = 0.
        marker.transform.localPosition = new Vector3(x, 0, -10);
        marker.fastShowHide = true;
        marker.SWRVE_EventName = eventName;
        // Substring(1) drops the first character of the marker name, so "2Stores" gives
        // "StoresScreen" and "StoresTitle".
        root = Obj(name.Substring(1) + "Screen", marker.transform).transform;
        root.localPosition = new Vector3(0, 0, 10);
        // The marker is given its own screen root as T.
        marker.T = root.gameObject;
        Text(name.Substring(1) + "Title", root, title, 0, 4.5f);
        return marker;
    }

    static void Label(Component button, string text)
    {
        // Labels the button by adding a TextMesh to the button's own object.
        button.gameObject.AddComponent<TextMesh>().text = text;
    }

    static GetPack Pack(string name, Transform parent, float x, float y, PackTypeForCoins type, string eventName)
    {
        var pack = Button<GetPack>(name, parent, x, y);
        pack.type = type;
        // Each pack button carries its own event name, such as "gold_store".
        pack.SWRVE_NamedEvent = eventName;
        return pack;
    }

    /// <summary>A button that opens a panel and one in the panel that closes it.</summary>
    static void Toggle(string name, Transform parent, float x, float y, string close, float closeX, float closeY, GameObject panel)
    {
        var open = Button<OnTouchEnableObj>(name, parent, x, y);
        // Empty arrays rather than null on both sides. The open button shows the panel, and the
        // close button, built inside the panel, hides it.
        open.objects = new GameObject[0];
        open.objectsToShow = new[] { panel };
        var shut = Button<OnTouchEnableObj>(close, panel.transform, closeX, closeY);
        shut.objects = new[] { panel };
        shut.objectsToShow = new GameObject[0];
        // The open button shows its name in capitals, so "Results" reads "RESULTS". The close
        // button always reads "CLOSE".
        Label(open, name.ToUpper());
        Label(shut, "CLOSE");
    }

    static GameObject Notice(Transform parent, int i, string text, bool video)
    {
        var notice = Text("Notice" + i, parent, text);
        // The OK button sits at (-2, -2) under its notice text. videoAnulledButton takes the
        // notice's video flag.
        var button = Button<NextNotificationButton>("NextNotice", notice.transform, -2, -2);
        button.videoAnulledButton = video;
        Label(button, "OK");
        return notice.gameObject;
    }

    static void Gains(string name, Transform parent, string prefix, int type)
    {
        var gains = Add<MboxCollectionText>(name, parent);
        // type is passed straight on: the results panel uses 0 for the run and 1 for the totals.
        gains.type = type;
        gains.mb = Text(prefix + "MysteryBoxes", gains.transform);
        gains.gold = Text(prefix + "Gold", gains.transform);
        gains.dmg = Text(prefix + "Damage", gains.transform);
        gains.health = Text(prefix + "Health", gains.transform);
        gains.boost = Text(prefix + "Boost", gains.transform);
    }
}

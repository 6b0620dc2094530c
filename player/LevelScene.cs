/*
 * Builds the loading scene and the level scene as object graphs in code. Level() runs its steps in
 * a fixed order: it resets the GUI cell counter, then adds the cameras and player managers with
 * the car dummy, the traffic, the chests, the road world and the explosion, and builds the GUI
 * last. The road and GUI helpers link each part to the managers that use it. _levelCell is state
 * shared by LevelButton calls and starts from zero on each Level() build. LevelPrefab hands back
 * the object it was given, so a new prefab can be assigned to a field in the same expression.
 */
using UnityEngine;

/// <summary>
/// The loading scene and the level scenes (one builder serves every level scene name). The road,
/// the car and the traffic run along +z from x = -5 to 5; the in-level GUI stands apart at
/// x = LevelGuiX, seen by its own input camera, each button on a cell of its own.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Passed both to InputCamera for the GUI camera and as the x of the "Gui" root, so the camera
    /// and the GUI share one x, 95 units beyond the road's edge at x = 5.
    /// </summary>
    const float LevelGuiX = 100f;
    /// <summary>
    /// Index of the next free GUI cell, taken and advanced by LevelButton: column = cell % 8, row =
    /// cell / 8.
    /// </summary>
    static int _levelCell;

    static void Loading()
    {
        Container();
        InputCamera("Camera");
        Text("LoadingTitle", null, "LOADING");
        Add<LoadLevelAsynchronic>("Loader");
        Add<LoadingAnimation>("LoadingBar").end = new Vector3(5, 0, 0);
    }

    static void Level()
    {
        Container();
        // Must be reset before any LevelButton call. Without it a second Level() build would
        // continue from the last cell and push its buttons into higher rows.
        _levelCell = 0;
        InputCamera("GuiCamera", LevelGuiX);
        var cameraObject = Obj("GameCamera");
        cameraObject.AddComponent<Camera>();
        var camera = cameraObject.AddComponent<CameraManager>();
        camera.yOffset = 3; camera.zOffset = 8; camera.lookAbove = 1;

        var managers = Obj("PlayerManager");
        var player = managers.AddComponent<PlayerManager>();
        managers.AddComponent<CurvatureManager>();
        managers.AddComponent<GamemodeManager>();
        // A 2 × 1.2 × 4 box. LevelBody centres it at y = 0.6, so its bottom rests at y = 0.
        var dummy = LevelBody("CarDummy", "Untagged", new Vector3(2, 1.2f, 4));
        dummy.AddComponent<Rigidbody>();
        dummy.AddComponent<CarMovement>();
        dummy.AddComponent<CarCollisions>();
        dummy.AddComponent<Parametrs>();
        // The same dummy object, now made a prefab, is what PlayerManager spawns from.
        player.carDummyPrefab = LevelPrefab(dummy);
        Add<MusicInLevel>("LevelMusic").gameObject.AddComponent<AudioSource>();

        LevelTraffic();
        LevelChests();
        LevelWorld();
        // The shock wave is a child of the explosion, so making the explosion a prefab takes the
        // shock wave with it.
        var explosion = LevelArt("Explosion", null).AddComponent<ExplosionController>();
        explosion.ShockWave = LevelArt("ShockWave", explosion.transform);
        // LevelPrefab returns the object it was given, so GetComponent finds the
        // ExplosionController added above on that same object.
        Add<ExplotionManager>("ExplotionManager").explosion1 = LevelPrefab(explosion.gameObject).GetComponent<ExplosionController>();

        LevelGui(player);
    }

    /// <summary>A blank body with a box, lifted so it stands on the road at y = 0.</summary>
    static GameObject LevelBody(string name, string tag, Vector3 size)
    {
        // Every traffic body, the police and the car dummy go through here, so all their boxes
        // stand on y = 0.
        var go = Obj(name);
        go.tag = tag;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Raising the box centre by half its height puts its bottom face at the object's origin.
        // For a 3.2-tall truck the centre is at y = 1.6, so the box spans y 0 to 3.2.
        box.center = new Vector3(0, size.y / 2, 0);
        return go;
    }

    static GameObject LevelPrefab(GameObject go)
    {
        // Returns its argument so that calls can be nested, as in LevelPrefab(LevelBody(...)).
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>Placeholder art: an object with a renderer.</summary>
    static GameObject LevelArt(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>MobManager's trucks (each throws chests from its back), trailers, police and gold truck; the thief truck and Tatiana are blank placeholders.</summary>
    static void LevelTraffic()
    {
        var mobs = Add<MobManager>("MobManager");
        GameObject truck = LevelTruck("Truck"), semi = LevelTruck("SemiTruck");
        // Only the semi carries a trailer. Its anchor is 8 back, the length of the 8-deep trailer
        // boxes built below.
        mobs.trucks = new[] { new Truck { truckPrefab = truck }, new Truck { truckPrefab = semi, trailerAtached = true, anchorZOffset = -8 } };
        // Both trailer kinds share one 2.4 × 3.2 × 8 box and the "Truck" tag; only the second is
        // flagged dropping.
        mobs.trailers = new[] { new Trailer { trailerPrefab = LevelPrefab(LevelBody("Trailer", "Truck", new Vector3(2.4f, 3.2f, 8))) },
            new Trailer { trailerPrefab = LevelPrefab(LevelBody("DroppingTrailer", "Truck", new Vector3(2.4f, 3.2f, 8))), dropping = true } };
        var police = LevelBody("Police", "PoliceCar", new Vector3(2, 1.4f, 4));
        police.AddComponent<PoliceMovement>();
        // Both police entries and pursuitPolicePrefab refer to one object. LevelPrefab is applied
        // to it once, and it returns the same object.
        mobs.policeCars = new[] { new Police { policePrefab = LevelPrefab(police) }, new Police { policePrefab = police } };
        mobs.pursuitPolicePrefab = police;
        mobs.thiefTruckPrefab = LevelPrefab(Obj("ThiefTruck"));
        var goldTruck = LevelBody("GoldRunTruck", "Truck", new Vector3(2.4f, 3.2f, 7));
        goldTruck.AddComponent<GoldRunTruck>();
        mobs.GoldRunTruck = LevelPrefab(goldTruck);
        mobs.TatianaPrefab = LevelPrefab(Obj("Tatiana"));
        // An empty array rather than null, so a loop over planes runs zero times.
        mobs.planes = new Plane[0];
    }

    static GameObject LevelTruck(string name)
    {
        // Same body as the gold-run truck: a 2.4 × 3.2 × 7 box tagged "Truck".
        var truck = LevelBody(name, "Truck", new Vector3(2.4f, 3.2f, 7));
        truck.AddComponent<MoveItForward>();
        var spawner = Add<GenerateChests>("ChestSpawner", truck.transform);
        // The box is 7 deep around z = 0, so its back face is at z = -3.5. The spawner sits half a
        // unit behind that and 1 unit up.
        spawner.transform.localPosition = new Vector3(0, 1, -4);
        // The chests and probality arrays are both empty, so their lengths stay equal (zero).
        spawner.chests = new ChestType[0];
        spawner.probality = new float[0];
        // The spawner is a child of the truck, so it becomes part of the truck prefab.
        return LevelPrefab(truck);
    }

    /// <summary>One pooled chest prefab per chest type: a trigger box that floats where it is put.</summary>
    static void LevelChests()
    {
        // Entry i of the chests array is built from types[i], so the two stay in the same order:
        // gold first, drum last.
        var types = new[] { ChestType.gold, ChestType.boost, ChestType.health, ChestType.damage, ChestType.damage_crane, ChestType.drum };
        var chests = new Chest[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            var chest = Obj("Chest_" + types[i]);
            var box = chest.AddComponent<BoxCollider>();
            // A 2 × 1 × 1 trigger, centred on the object because no centre is set.
            box.size = new Vector3(2, 1, 1);
            box.isTrigger = true;
            // With gravity off, the rigidbody keeps the chest where it is put while still taking
            // part in trigger contacts.
            chest.AddComponent<Rigidbody>().useGravity = false;
            var behaviour = chest.AddComponent<ChestBehaviour>();
            behaviour.chestType = types[i];
            behaviour.listOwner = true;
            // Each entry stores the type twice: on the prefab's ChestBehaviour and on the Chest
            // record.
            chests[i] = new Chest { chestPrefab = LevelPrefab(chest), chestType = types[i] };
        }
        Add<ChestManager>("ChestManager").chests = chests;
    }

    /// <summary>Three road nodes (WorldManager finds itself by name), each with a crane and drum spot and a chest preset spot.</summary>
    static void LevelWorld()
    {
        var preset = Add<ChestsPreset>("ChestPreset");
        for (int i = 0; i < 3; i++)
        {
            // Gold chests on tracks 1, 2 and 3, at height 0.675, placed as children of the preset.
            var chest = Obj("PresetGold" + i, preset.transform, CarMovement.TrackToX(i + 1), 0.675f);
            chest.AddComponent<BoxCollider>().isTrigger = true;
            chest.AddComponent<Rigidbody>().useGravity = false;
            chest.AddComponent<ChestBehaviour>().chestType = ChestType.gold;
        }
        // Made a prefab only after its three children exist, so the prefab includes them.
        LevelPrefab(preset.gameObject);

        var world = Add<WorldManager>("WorldManager");
        world.nodes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var node = Obj("Road" + i, world.transform);
            var road = node.AddComponent<BoxCollider>();
            // 30 wide, well beyond the road's -5 to 5 band, and as deep as WorldManager's
            // nodeLength when this builder runs.
            road.size = new Vector3(30, 1, world.nodeLength);
            // Centring at y -0.5 puts the top face at y = 0. Centring at z nodeLength / 2 makes
            // the box run from the node's origin forward. For example, with nodeLength 100 it
            // spans z 0 to 100.
            road.center = new Vector3(0, -0.5f, world.nodeLength / 2);
            var part = node.AddComponent<PartParametrs>();
            // Both obstacle spots stand 6 up, on tracks 1 and 2. The crane keeps the default type;
            // only the drum is set.
            var crane = Add<PartLevel_ObstacleGeneration>("Crane", node.transform, CarMovement.TrackToX(1), 6);
            var drum = Add<PartLevel_ObstacleGeneration>("Drum", node.transform, CarMovement.TrackToX(2), 6);
            drum.type = ChestType.drum;
            part.obstaclesGenerationNodes = new System.Collections.Generic.List<PartLevel_ObstacleGeneration> { crane, drum };
            // Each node's spot points at the one preset object made a prefab above.
            Add<AttachChestPreset>("PresetSpot", node.transform).demPrefabz = new[] { preset.gameObject };
            world.nodes[i] = node;
        }
    }

    /// <summary>A button on the next free cell of the GUI, above the middle of the screen that swipes cross.</summary>
    static T LevelButton<T>(string name, Transform parent, string text = null) where T : Touchable
    {
        // Takes the current cell, then advances the shared counter. The counter is not per parent,
        // so buttons in different windows never reuse a cell.
        int cell = _levelCell++;
        // Eight cells per row, 2.4 apart. Cell 0 sits at (-8.4, 3) and cell 7 at (8.4, 3). Cell 9
        // falls to the next row at (-8.4 + 2.4, 3 + 1) = (-6.0, 4).
        var button = Button<T>(name, parent, -8.4f + 2.4f * (cell % 8), 3 + cell / 8);
        if (text != null) button.gameObject.AddComponent<TextMesh>().text = text;
        return button;
    }

    /// <summary>A window GuiManager opens and hides (tag "window"), with a title naming it.</summary>
    static GameObject LevelWindow(string name, Transform gui, string title)
    {
        var window = Obj(name, gui);
        // GuiManager works with windows by this tag. LevelGui deactivates every window only after
        // all of them are built.
        window.tag = "window";
        Text(name + "Title", window.transform, title);
        return window;
    }

    static T LevelFlow<T>(string name, Transform parent, GameplayFlowButton.GameplayFlowButtonType type, string text = null) where T : GameplayFlowButton
    {
        // Takes a cell like any other LevelButton; the flow type is set afterwards.
        var button = LevelButton<T>(name, parent, text);
        button.type = type;
        return button;
    }

    /// <summary>A panel with a Buy and the ability filler that the panel's buy button fills.</summary>
    static Transform LevelOffer<TFill>(string name, Transform parent) where TFill : Component
    {
        // The offer object carries the Buy component, and its child carries the filler. Callers
        // pass this transform as the buy button's parent, so transform.parent leads back to the
        // offer.
        var offer = Add<Buy>(name + "Offer", parent).transform;
        Obj(name + "Fill", offer).AddComponent<TFill>();
        return offer;
    }

    static void LevelGui(PlayerManager player)
    {
        // The GUI root uses the same x as the GUI camera made in Level().
        var gui = Obj("Gui", null, LevelGuiX).transform;
        // Shorthand for the flow type that every "continue" button below uses.
        var flow = GameplayFlowButton.GameplayFlowButtonType.ContinueGameplay;
        var g = Add<GuiManager>("GuiManager", gui);
        g.OnHideHudObject = Obj("Dimmer", gui);

        // The HUD: HudManager's readouts (shaken by GuiManager) and the HUD buttons.
        var hud = Add<HudManager>("HudManager", gui);
        hud.hud = Obj("Hud", gui);
        var shake = Add<HudShake>("HudShake", hud.hud.transform).transform;
        // GuiManager is given the shake object rather than hud.hud, and every readout below is
        // parented under the shake object.
        g.hud = shake.gameObject;
        hud.speed = Text("Speed", shake).gameObject.AddComponent<VelocityText>();
        var allerts = Text("Allert", shake).gameObject.AddComponent<Allerts>();
        player.allerter = allerts.gameObject;
        hud.coinIcon = LevelArt("CoinIcon", shake);
        hud.nitroIcon = LevelArt("NitroIcon", shake);
        hud.nitroIcon.AddComponent<NitroShacking>();
        hud.healthIcon = LevelArt("HealthIcon", shake);
        hud.speedBar = LevelArt("SpeedBar", shake);
        hud.hpCircleBar = LevelArt("HpCircle", shake);
        hud.hpCircleBar.AddComponent<RotateHp>();
        var gas = Add<GasBar>("GasBar", shake);
        gas.empty = LevelArt("GasEmpty", gas.transform);
        gas.full = LevelArt("GasFull", gas.transform);
        var specials = Add<SpecialItemInGameplay>("Specials", shake);
        specials.phantom = Obj("Phantom", specials.transform);
        specials.likeASir = Obj("LikeASir", specials.transform);
        specials.tooth = Obj("Tooth", specials.transform);
        // Kept so its toShow can be set once the pause window exists.
        var pauseButton = LevelButton<pause>("PauseButton", hud.hud.transform);
        LevelButton<timeShift>("timeShift", hud.hud.transform);
        LevelButton<s100>("s100", hud.hud.transform);
        LevelButton<s200>("s200", hud.hud.transform);
        LevelButton<s250>("s250", hud.hud.transform);
        LevelButton<s350>("s350", hud.hud.transform);
        LevelButton<plusNitro>("plusNitro", hud.hud.transform);
        LevelButton<health>("health", hud.hud.transform);

        // The first eight buttons fill cells 0–7, the whole first row, so the tutorial takes cell
        // 8, the start of row 4.
        g.tutorial = LevelButton<Tutorial>("Tutorial", gui);
        g.tutorial.steps = new[] { Text("TutorialSteer", g.tutorial.transform, "SWIPE LEFT OR RIGHT TO CHANGE LANE").gameObject,
            Text("TutorialNitro", g.tutorial.transform, "SWIPE UP FOR NITRO").gameObject };

        // Pause: the pause button shows the window and stops time; Resume presses it again.
        g.pauseMenu = LevelWindow("pauseMenu", gui, "PAUSED");
        // Set here rather than at creation because the pause window did not exist until the line
        // above.
        pauseButton.toShow = new[] { g.pauseMenu };
        LevelButton<Resume>("Resume", g.pauseMenu.transform).darkSpoot = Obj("DarkSpoot", g.pauseMenu.transform);
        // Kept so the save-me button below can reach this EXIT button.
        var exit = LevelButton<Exit>("ExitToMenu", g.pauseMenu.transform, "EXIT");

        // Save me: repair for a health pack (or keys), buy packs when none is left, or give up.
        g.saveMe = LevelWindow("saveMe", gui, "SAVE ME");
        // Created before the countdown so the countdown's onFinished can point at it.
        var giveUp = LevelFlow<GameplayFlowButton>("GiveUp", g.saveMe.transform, GameplayFlowButton.GameplayFlowButtonType.Exit, "GIVE UP");
        g.licznikRepairMe = Text("RepairCountdown", g.saveMe.transform).gameObject.AddComponent<TimeCount>();
        // Wires the repair countdown to the GIVE UP button.
        g.licznikRepairMe.onFinished = giveUp;
        var repairPanel = Add<RatingListener>("RepairPanel", g.saveMe.transform);
        // The repair panel's listener is given id 1.
        repairPanel.id = 1;
        g.M_CarIsSmashed_D__tittle_text_mesh = Text("SmashedTitle", repairPanel.transform);
        LevelButton<RepairByHealthPacks>("Repair", repairPanel.transform);
        var saveMe = LevelButton<SaveMeMenu>("SaveMe", repairPanel.transform);
        saveMe.parent = g.saveMe;
        saveMe.haveKeysText = Text("KeysHave", repairPanel.transform);
        saveMe.neededKeysText = Text("KeysNeeded", repairPanel.transform);
        saveMe.timer = Text("SaveMeTimer", repairPanel.transform);
        // Refers to the EXIT button in the pause window, which is why the pause window is built
        // first.
        saveMe.exit = exit;
        saveMe.darkSpoot = Obj("SaveMeSpoot", repairPanel.transform);
        var noPacks = Add<RepairPanel_Listener>("NoPacksPanel", g.saveMe.transform);
        // The no-packs panel starts with Show set to false.
        noPacks.Show = false;
        g.M_OutOfHP_D__tittle_text_mesh = Text("OutOfHealthTitle", noPacks.transform);
        var healthPacks = LevelButton<BuyPackes>("HealthPacks", noPacks.transform);
        healthPacks.previousMenu = g.saveMe;
        healthPacks.type = itemTypes.Health;
        var buyHealth = LevelButton<FullHealthBuyButton>("BuyHealth", LevelOffer<FullHealthPackAdd>("Health", noPacks.transform));
        // This is the offer object that LevelOffer created, reached through the parent because the
        // button was placed inside it.
        buyHealth.buyPanel = buyHealth.transform.parent.gameObject;
        buyHealth.price = 1000;
        // Links the health buy button to the HealthPacks button created just above.
        buyHealth._buyPackes = healthPacks;

        // Rate me: stars, submit, or no thanks.
        g.rateMe = LevelWindow("rateMe", gui, "RATE US");
        // The stars rate through submitRatings.Instance, the one that wakes last: the submit button.
        LevelButton<submitRatings>("NoThanks", g.rateMe.transform).isHideBtn = true;
        // Created before the stars so the loop can fill its starsTextures.
        var submit = LevelButton<submitRatings>("SubmitRating", g.rateMe.transform);
        submit.starsTextures = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Star i is given StarsGiven i + 1 and is stored at starsTextures[i], so
            // starsTextures[4] is the five-star button.
            var star = LevelButton<RecordRatings>("Star" + (i + 1), g.rateMe.transform);
            star.StarsGiven = i + 1;
            star.gameObject.AddComponent<MeshRenderer>();
            submit.starsTextures[i] = star.gameObject;
        }

        // Career: busted with its countdown, completed with its reward, the first mission's intro.
        g.Busted = LevelWindow("Busted", gui, "BUSTED");
        // Created first so BustedTimer's onFinished can point at it.
        var bustedExit = LevelFlow<GameplayFlowButton>("BustedExit", g.Busted.transform, GameplayFlowButton.GameplayFlowButtonType.ExitMission);
        LevelFlow<GameplayFlowButton>("PayBill", g.Busted.transform, GameplayFlowButton.GameplayFlowButtonType.PayBill).previousMenu = g.Busted;
        LevelFlow<GameplayFlowButton>("Restart", g.Busted.transform, GameplayFlowButton.GameplayFlowButtonType.Restart);
        g.BustedTime = Text("BustedTimer", g.Busted.transform).gameObject.AddComponent<BustedTimer>();
        g.BustedTime.onFinished = bustedExit;
        g.Completed = LevelWindow("Completed", gui, "MISSION COMPLETE");
        var reward = Text("Reward", g.Completed.transform).gameObject.AddComponent<Reward>();
        // Text already gives the object a TextMesh, and Reward is handed that same mesh.
        reward.text = reward.GetComponent<TextMesh>();
        var score = Add<NotificationScore>("NotificationScore", g.Completed.transform);
        score.cash = Text("CompletedCash", score.transform);
        score.freeCash = Text("CompletedFreeCash", score.transform);
        score.Record_screen = Obj("RecordScreen", score.transform);
        score.Share_screen = Obj("ShareScreen", score.transform);
        LevelFlow<GameplayFlowButton>("CompletedExit", g.Completed.transform, GameplayFlowButton.GameplayFlowButtonType.ExitMission);
        g.firstMissionTatiana = LevelWindow("firstMissionTatiana", gui, "FIRST MISSION");
        LevelFlow<GameplayFlowButton>("TatianaContinue", g.firstMissionTatiana.transform, flow);

        // Stores (filled by the shop's hook) and the windows that send to them.
        g.moreGold = LevelWindow("moreGold", gui, "MORE GOLD");
        LevelButton<BackButton>("MoreGoldBack", g.moreGold.transform);
        g.moreHealth = LevelWindow("moreHealth", gui, "MORE HEALTH");
        LevelButton<BackButton>("MoreHealthBack", g.moreHealth.transform);
        // Both store windows exist before they are handed on, so their children are added before
        // the final deactivation.
        LevelStoreWindows(g.moreGold, g.moreHealth);
        g.needMoreGold = LevelWindow("needMoreGold", gui, "NEED MORE GOLD");
        var toStore = LevelButton<GoToStoreButtonInLevel>("GoToStore", g.needMoreGold.transform);
        // The go-to-store button keeps the need-more-gold window as its previousMenu.
        toStore.previousMenu = g.needMoreGold;
        LevelButton<BackButton>("NeedMoreGoldBack", g.needMoreGold.transform);
        g.earnVideoFailure = LevelWindow("earnVideoFailure", gui, "NO VIDEO NOW");
        LevelButton<BackButton>("VideoFailureBack", g.earnVideoFailure.transform);

        // Out of nitro, shield, mystery; health pack windows.
        g.nitro = LevelWindow("nitro", gui, "OUT OF NITRO");
        var nitroPacks = LevelButton<BuyPackes>("NitroPacks", g.nitro.transform);
        nitroPacks.previousMenu = g.nitro;
        var buyNitro = LevelButton<FullNitroBuyButton>("BuyNitro", LevelOffer<FullNitroAdd>("Nitro", g.nitro.transform));
        // As with the health offer, the parent of the button is the nitro offer.
        buyNitro.buyPanel = buyNitro.transform.parent.gameObject;
        buyNitro.price = 500;
        // Links the nitro buy button to the NitroPacks button.
        buyNitro._buyPackes = nitroPacks;
        LevelFlow<GameplayFlowButton>("NitroContinue", g.nitro.transform, flow);
        g.shield = LevelWindow("shield", gui, "OUT OF SHIELD");
        LevelFlow<GameplayFlowButton>("ShieldContinue", g.shield.transform, flow);
        g.mystery = LevelWindow("mystery", gui, "MYSTERY BOX");
        var boxChange = g.mystery.AddComponent<InvokeMysterBoxChange>();
        boxChange.Old = Text("OldBox", g.mystery.transform, "MYSTERY BOX CLOSED", 0, 2).gameObject;
        boxChange.New = Text("NewBox", g.mystery.transform, "MYSTERY BOX OPEN", 0, 2).gameObject;
        // The mystery window starts with the closed box showing and the open box hidden.
        boxChange.New.SetActive(false);
        // Points at the HUD's Specials object built earlier in this method.
        boxChange.icon = specials;
        LevelFlow<GameplayFlowButton>("MysteryContinue", g.mystery.transform, flow);
        g.healtPackUp = LevelWindow("healtPackUp", gui, "HEALTH PACK UP");
        LevelFlow<GameplayFlowButton>("HealthPackUpContinue", g.healtPackUp.transform, flow);
        g.onHealthEarnedWindow = LevelWindow("onHealthEarnedWindow", gui, "HEALTH EARNED");
        LevelFlow<GameplayFlowButton>("HealthEarnedContinue", g.onHealthEarnedWindow.transform, flow);

        // Gas: the first empty tank is free; later ones wait for the free tank or buy one.
        g.firstTimeGas = LevelWindow("firstTimeGas", gui, "OUT OF GAS: FIRST TANK FREE");
        LevelButton<FillGasButton>("FillGasFree", g.firstTimeGas.transform).previousMenu = g.firstTimeGas;
        var gasWindow = LevelWindow("GasFill", gui, "OUT OF GAS");
        g.GasFill = gasWindow.AddComponent<FillTankMenu>();
        g.GasFill.timeCount = Text("GasCountdown", gasWindow.transform).gameObject.AddComponent<TimeCount>();
        // Added with Add rather than LevelButton, so it takes no GUI cell. It starts inactive, and
        // the countdown's onFinished is wired to it.
        var freeTank = Add<FillGasButton>("FreeTank", gasWindow.transform);
        freeTank.free = true;
        freeTank.gameObject.SetActive(false);
        g.GasFill.timeCount.onFinished = freeTank;
        // The paid fill button keeps the gas window as its previousMenu.
        LevelButton<FillGasButton>("FillGas", gasWindow.transform).previousMenu = gasWindow;
        Obj("GasGauge", gasWindow.transform).AddComponent<GasGauge>();
        LevelFlow<GameplayFlowButton>("GasExit", gasWindow.transform, GameplayFlowButton.GameplayFlowButtonType.ExitMission);

        // Lists all 17 windows made by LevelWindow here, so each one starts hidden. The HUD and
        // the tutorial stay active. This runs last so every child and link is in place before the
        // windows are turned off.
        foreach (var window in new[] { g.pauseMenu, g.saveMe, g.rateMe, g.Busted, g.Completed, g.firstMissionTatiana, g.moreGold, g.moreHealth,
            g.needMoreGold, g.earnVideoFailure, g.nitro, g.shield, g.mystery, g.healtPackUp, g.onHealthEarnedWindow, g.firstTimeGas, gasWindow })
            window.SetActive(false);
    }
}

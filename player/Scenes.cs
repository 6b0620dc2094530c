using UnityEngine;

/// <summary>
/// One builder per scene name the code loads: each creates the GameObjects and the project's
/// components that scene holds and wires their inspector fields, as the scene file would. Art is
/// left blank. The builders of the menu and level scenes are in MenuScene.cs and LevelScene.cs.
/// </summary>
public static partial class Scenes
{
    public static readonly string First = LevelsManager.MainMenuName;
    public const int TouchLayer = 13;
    public const int CarLayer = 8;
    public static readonly string[] LevelScenes = { "level_fast_road", "level_road_66", "level_night", "level_storm_drains" };

    // Hooks that the shop and social builders (ShopScene.cs, SocialScene.cs) fill in; a hook not
    // written yet is left out by the compiler.
    static partial void ShopScreens(Transform main, Transform garage, Transform stores);
    static partial void SocialButtons(Transform main);
    static partial void LevelStoreWindows(GameObject moreGold, GameObject moreHealth);

    public static void Register()
    {
        Engine.RegisterScene("splash", Splash);
        Engine.RegisterScene(LevelsManager.MainMenuName, MainMenu);
        Engine.RegisterScene("loadingScene", Loading);
        foreach (string scene in LevelScenes)
            Engine.RegisterScene(scene, Level);
    }

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>A touchable on the touch layer with a box the input camera's ray can hit.</summary>
    public static T Button<T>(string name, Transform parent, float x, float y) where T : Touchable
    {
        var go = Obj(name, parent, x, y);
        go.layer = TouchLayer;
        go.AddComponent<BoxCollider>().size = new Vector3(1.8f, 0.8f, 0.2f);
        return go.AddComponent<T>();
    }

    public static TextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        var mesh = Add<TextMesh>(name, parent, x, y);
        mesh.text = text;
        return mesh;
    }

    /// <summary>A holder whose children are the choices of one car part, named prefix0, prefix1...</summary>
    public static Transform Choices(string name, Transform parent, string prefix, int count)
    {
        var holder = Obj(name, parent).transform;
        for (int i = 0; i < count; i++) Obj(prefix + i, holder);
        return holder;
    }

    /// <summary>The camera that the input manager casts touches from.</summary>
    public static GameObject InputCamera(string name, float x = 0)
    {
        var go = Obj(name);
        go.transform.position = new Vector3(x, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        var input = go.AddComponent<TalvemexInputManager>();
        input.swipeTreshholdX = 50;
        input.swipeTreshholdY = 50;
        return go;
    }

    /// <summary>
    /// The managers that live across scenes (KeepContainerOnLoad keeps the first and drops the
    /// copies of later scenes), with the car prefabs of CarPrefabsContainer.
    /// </summary>
    public static GameObject Container()
    {
        var go = Obj("Container");
        go.AddComponent<KeepContainerOnLoad>();
        go.AddComponent<LevelsManager>();
        go.AddComponent<DebugManager>();
        go.AddComponent<TimeManager>();
        go.AddComponent<EventTrackManager>();
        go.AddComponent<_Menu_LeveL_EventDispatcher>();
        go.AddComponent<GlobalProperties>().AppVersion = "1.0";
        go.AddComponent<SWRVE_Currencies>();
        go.AddComponent<CarPrefabsContainer>().cars = new[] { CarPrefab(0), CarPrefab(1) };
        return go;
    }

    /// <summary>A car: body, collider, movement (enabled by PlayerManager), collisions and its parts.</summary>
    public static GameObject CarPrefab(int id)
    {
        var car = Obj("Car" + id);
        car.layer = CarLayer;
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        var box = car.AddComponent<BoxCollider>();
        box.size = new Vector3(2f, 1.2f, 4f);
        box.center = new Vector3(0, 0.6f, 0);
        car.AddComponent<CarMovement>().enabled = false;
        car.AddComponent<CarCollisions>();
        var parametrs = car.AddComponent<Parametrs>();
        parametrs.prefabId = id;
        parametrs.MBextras = new[] { Obj("MBextra", car.transform) };
        var smoke = car.AddComponent<Smoke>();
        smoke.smoke = Obj("Smoke", car.transform);
        smoke.enabled = false;
        car.AddComponent<CarPaintChange>().paints = Choices("Paints", car.transform, "Paint", 4);
        car.AddComponent<AttachWheels>().rims = Choices("Rims", car.transform, "Rim", 4);
        var spoiler = car.AddComponent<AttachSpoiler>();
        spoiler.frontSpoilers = Choices("FrontSpoilers", car.transform, "FrontSpoiler", 3);
        spoiler.rearSpoilers = Choices("RearSpoilers", car.transform, "RearSpoiler", 3);
        car.AddComponent<AttachNeon>().neons = Choices("Neons", car.transform, "Neon", 3);
        Engine.MakePrefab(car);
        return car;
    }

    static void Splash()
    {
        InputCamera("Camera");
        var splash = Button<TouchSplashScreen>("SplashScreen", null, 0, 0);
        Text("SplashText", splash.transform, "TAP TO START");
    }
}

using UnityEngine;

/// <summary>
/// One builder per scene name the code loads: each creates the GameObjects and the project's
/// components that scene holds and wires their inspector fields, as the scene file would. Art is
/// left blank.
/// </summary>
public static partial class Scenes
{
    public static readonly string First = LevelsManager.MainMenuName;
    const int TouchLayer = 13;

    public static void Register()
    {
        Engine.RegisterScene("splash", Splash);
        Engine.RegisterScene(LevelsManager.MainMenuName, MainMenu);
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

    public static TextMesh Text(string name, Transform parent, string text = "")
    {
        var mesh = Add<TextMesh>(name, parent);
        mesh.text = text;
        return mesh;
    }

    /// <summary>The camera that the input manager casts touches from.</summary>
    public static GameObject InputCamera(string name, float x = 0)
    {
        var go = Obj(name, null, x, 0);
        go.transform.position = new Vector3(x, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        var input = go.AddComponent<TalvemexInputManager>();
        input.swipeTreshholdX = 50;
        input.swipeTreshholdY = 50;
        return go;
    }

    static void Splash()
    {
        InputCamera("Camera");
        Button<TouchSplashScreen>("SplashScreen", null, 0, 0);
    }

    static void MainMenu()
    {
        var camera = InputCamera("MenuCamera");
        var menu = Obj("MainMenu").transform;
        Button<TwitterShare>("Twitter", menu, -6, -3);
        var settings = Obj("SettingsPanel", menu);
        Text("SettingsTitle", settings.transform, "SETTINGS");
        var open = Button<OnTouchEnableObj>("Settings", menu, 6, -3);
        open.objects = new GameObject[0];
        open.objectsToShow = new[] { settings };
        var close = Button<OnTouchEnableObj>("SettingsClose", settings.transform, 6, 3);
        close.objects = new[] { settings };
        close.objectsToShow = new GameObject[0];
        settings.SetActive(false);
        Obj("Plugins").AddComponent<flurryM>();
    }
}

using UnityEngine;

/// <summary>The main menu scene (LevelsManager.MainMenuName).</summary>
public static partial class Scenes
{
    static void MainMenu()
    {
        Container();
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

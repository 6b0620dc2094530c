using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and an empty PlayerPrefs file, with the start's scene
/// builders registered and the game's once-per-process flags and level lists as at a new start.
/// </summary>
public abstract class TestScene
{
    static readonly Type[] KeptOnLoad = { typeof(FlurryController), typeof(GlobalProperties), typeof(KeepContainerOnLoad), typeof(KeepLiveLevelThings), typeof(KeepOnePlayHaven), typeof(KeepSWRVEOnLoad), typeof(ShopController) };

    protected TestScene()
    {
        Engine.Reset();
        Engine.ClearScenes();
        Scenes.Register();
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".txt");
        PlayerPrefs.DeleteAll();
        Engine.Seed(1);
        foreach (Type type in KeptOnLoad)
            type.GetField("objectCreated", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, false);
        LevelsManager.Levels_Endless.Clear();
        LevelsManager.Levels_Career.Clear();
        LevelsManager.Levels_Multiplayer.Clear();
        LevelsManager.last_level = null;
        LevelsManager.CurrentMode = LevelMode.Endless;
        // ShopController and shopMgr subscribe to the billing events for good (the first one lives on).
        foreach (FieldInfo billing in typeof(GoogleIABManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(billing.FieldType)) billing.SetValue(null, null);
    }

    /// <summary>
    /// A type of the game as a new start of the program loads it: the game and the engine loaded
    /// afresh, reading the same PlayerPrefs file.
    /// </summary>
    protected static Type FreshStart(string typeName)
    {
        PlayerPrefs.Save();
        var start = new FreshContext();
        start.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.PlayerPrefs").GetProperty("Path").SetValue(null, PlayerPrefs.Path);
        return start.LoadFromAssemblyName(new AssemblyName("Game")).GetType(typeName);
    }

    class FreshContext : AssemblyLoadContext
    {
        public FreshContext() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(path) && (name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "Plugins") ? LoadFromAssemblyPath(path) : null;
        }
    }
}

using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and an empty PlayerPrefs file, with the start's scene
/// builders registered.
/// </summary>
public abstract class TestScene
{
    protected TestScene()
    {
        Engine.Reset();
        Engine.ClearScenes();
        Scenes.Register();
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        PlayerPrefs.DeleteAll();
        Engine.Seed(1);
    }
}

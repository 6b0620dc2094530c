using UnityEngine;

/// <summary>The loading scene and the level scenes (one builder serves every level scene name).</summary>
public static partial class Scenes
{
    static void Loading()
    {
        Container();
        InputCamera("Camera");
        Add<LoadLevelAsynchronic>("Loader");
        Add<LoadingAnimation>("LoadingBar");
    }

    static void Level()
    {
        Container();
        InputCamera("Camera");
    }
}

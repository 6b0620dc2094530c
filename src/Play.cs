/// <summary>
/// The play button: a touch runs the level its own screen shows as chosen. The main one runs the
/// endless level the LevelChooser buttons mark, the road switch's one (road) the road LevelChoose
/// shows, the missions panel's one (mission) the mission that panel shows. level is the road
/// LevelChoose picks: 0 the fast road, 1 the storm drains (endless levels 0 and 2).
/// </summary>
public class Play : MenuButton
{
    public static int level = 0;

    public bool road;
    public MissionPanel mission;

    /// <summary>
    /// Switches to the other road.
    /// </summary>
    public static void Change()
    {
        level = (level == 0) ? 1 : 0;
    }

    /// <summary>
    /// The storm drains open as LevelChooser opens them: a star record above 4, or the level set
    /// accessible.
    /// </summary>
    public static bool AccesSecondLevel()
    {
        return GameSettings.Stars_BestScore > 4 || LevelsManager.Levels_Endless[2].GetLevel_accesible();
    }

    public override void OnTouch()
    {
        LevelsManager.CurrentMode = (mission != null) ? LevelMode.Career : LevelMode.Endless;
        if (mission != null) LevelsManager.currentCareerLevelId = mission.currentMission;
        if (road) LevelsManager.currentEndlessLevelId = (level == 0) ? 0 : 2;
        LevelsManager.currentLevel.Run();
    }
}

/// <summary>
/// The play button: a touch runs the chosen level (LevelsManager.currentLevel, an endless level or
/// the mission MissionPanel shows). level is the road LevelChoose picks: 0 the fast road, 1 the
/// storm drains (endless levels 0 and 2).
/// </summary>
public class Play : MenuButton
{
    public static int level = 0;

    /// <summary>
    /// Switches to the other road and makes it the endless level to run.
    /// </summary>
    public static void Change()
    {
        level = (level == 0) ? 1 : 0;
        LevelsManager.CurrentMode = LevelMode.Endless;
        LevelsManager.currentEndlessLevelId = (level == 0) ? 0 : 2;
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
        LevelsManager.currentLevel.Run();
    }
}

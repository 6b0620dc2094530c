/*
 * Holds the selected game mode in a static field and persists it as an int in PlayerPrefs under
 * "GameMode". load restores it and, while the mode is locked, steps forward with NextMode until
 * GameModeIsUnlocked passes, then saves the result; Normal is always unlocked and NextMode wraps
 * to it, so the loop ends. Unlock checks read PlayerSettings' top leaderboard score and plane
 * defeat count, and Info gives the matching unlock hint.
 */
using UnityEngine;

public class GameModeList
{
    public static GameModes GameMode = GameModes.Normal;
    public static void load()
    {
        GameMode = (GameModes)PlayerPrefs.GetInt("GameMode", 0);
        while (!GameModeIsUnlocked()){
            NextMode();
        }
        save();
    }
    public static void save()
    {
        PlayerPrefs.SetInt("GameMode", (int)GameMode);
    }
    public static string GetString()
    {
        switch (GameMode)
        {
            case GameModes.Normal: return "NORMAL";
            case GameModes.Dropping: return "DROPPING TRUCKS";
            case GameModes.Airport: return "AIRPORT";
            default: return string.Empty;
        }
    }
    public static bool GameModeIsUnlocked()
    {
        switch (GameMode)
        {
            case GameModes.Normal: return true;
            // Needs a top score of at least 2000; leaderBoard_score reflects storage only after
            // PlayerSettings has loaded the leaderboard.
            case GameModes.Dropping: return PlayerSettings.leaderBoard_score[0] > 1999;
            case GameModes.Airport: return PlayerSettings.planeDefeatNumber > 19;
            default: return true;
        }
    }
    public static string Info()
    {
        switch (GameMode)
        {
            case GameModes.Normal: return string.Empty;
            case GameModes.Dropping: return "GET SCORE OVER 2000 " + '\n' + "TO UNLOCK";
            case GameModes.Airport: return "DEFEAT PLANE 20 TIMES " + '\n' + "TO UNLOCK  defeated: " + PlayerSettings.planeDefeatNumber.ToString();
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Moves through the modes in enum order and goes back to Normal, the value 0, after Airport.
    /// It does not check whether the next mode is unlocked.
    /// </summary>
    public static GameModes NextMode()
    {
        Debug.Log("DEFEATED" + PlayerSettings.planeDefeatNumber);
        if (GameMode == GameModes.Airport)
        {
            GameMode = GameModes.Normal;
            return GameMode;
        }
        else
        {
            GameMode = (GameModes)((int)GameMode + 1);
        }
        return GameMode;
    }
}

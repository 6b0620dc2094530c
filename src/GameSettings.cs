using System;
using UnityEngine;

/// <summary>
/// PlayerSettings under its newer name: every inherited member is the same value under both names.
/// The members added here are kept in PlayerPrefs the same way, loaded by the static constructor
/// and written by Save; the static constructor runs once per start of the program.
/// </summary>
public class GameSettings : PlayerSettings
{
    public static int Cash;
    public static int shield;
    public static int phantomON;
    public static bool IsPaidUser;
    public static bool vibration;
    public static int ak_fanpage_liked;
    public static int fo_fanpage_liked;
    public static int watchedVideoForEarnCash;
    public static int videosAnnuled;
    public static int LastCareerLevelPlayed;
    /// <summary>
    /// Counts the starts of the program, this one included.
    /// </summary>
    public static int Number_of_sessions;

    #region this run only
    public static int number_of_games_played_from_startup = 0;
    public static int lastStars = 0;
    public static bool isCareerComplete = false;
    public static bool IsPlayerBusted = false;
    public static bool isProgressCleared = false;
    public static Level previousLevel;
    public static string killerTag;
    #endregion

    private static float _gas;
    private static int _stars_BestScore;

    static GameSettings()
    {
        Cash = PlayerPrefs.GetInt("Cash", 0);
        shield = PlayerPrefs.GetInt("shield", 0);
        phantomON = PlayerPrefs.GetInt("phantomON", 0);
        IsPaidUser = PlayerPrefs.GetInt("IsPaidUser", 0) == 1;
        vibration = PlayerPrefs.GetInt("vibration", 1) == 1;
        ak_fanpage_liked = PlayerPrefs.GetInt("ak_fanpage_liked", 0);
        fo_fanpage_liked = PlayerPrefs.GetInt("fo_fanpage_liked", 0);
        watchedVideoForEarnCash = PlayerPrefs.GetInt("watchedVideoForEarnCash", 0);
        videosAnnuled = PlayerPrefs.GetInt("videosAnnuled", 0);
        LastCareerLevelPlayed = PlayerPrefs.GetInt("LastCareerLevelPlayed", 0);
        // A fresh player starts with a full tank.
        _gas = PlayerPrefs.GetFloat("gas", 1);
        _stars_BestScore = PlayerPrefs.GetInt("Stars_BestScore", 0);
        Number_of_sessions = PlayerPrefs.GetInt("Number_of_sessions", 0) + 1;
        PlayerPrefs.SetInt("Number_of_sessions", Number_of_sessions);
    }

    /// <summary>
    /// The tank, from 0 (empty) to 1 (full); it stops at 0, so PlayerManager can test for exactly 0.
    /// </summary>
    public static float gas
    {
        get { return _gas; }
        set { _gas = value < 0 ? 0 : value; }
    }

    /// <summary>
    /// Keeps the highest value set; a lower one leaves it as it is.
    /// </summary>
    public static int Stars_BestScore
    {
        get { return _stars_BestScore; }
        set { if (value > _stars_BestScore) _stars_BestScore = value; }
    }

    /// <summary>
    /// What the run earns: its score, which PlayerManager.Save adds to Cash.
    /// </summary>
    public static int CashErnedForNewScore
    {
        get { return PlayerManager.Score.value; }
    }

    public static bool IsKM
    {
        get { return isKM; }
    }

    public static int NewScore(int _value)
    {
        return newScore(_value);
    }

    public static int NewSpeed()
    {
        return newSpeed();
    }

    /// <summary>
    /// Writes what save writes, then the members added here.
    /// </summary>
    public static void Save()
    {
        save();
        PlayerPrefs.SetInt("Cash", Cash);
        PlayerPrefs.SetInt("shield", shield);
        PlayerPrefs.SetInt("phantomON", phantomON);
        PlayerPrefs.SetInt("IsPaidUser", IsPaidUser ? 1 : 0);
        PlayerPrefs.SetInt("vibration", vibration ? 1 : 0);
        PlayerPrefs.SetInt("ak_fanpage_liked", ak_fanpage_liked);
        PlayerPrefs.SetInt("fo_fanpage_liked", fo_fanpage_liked);
        PlayerPrefs.SetInt("watchedVideoForEarnCash", watchedVideoForEarnCash);
        PlayerPrefs.SetInt("videosAnnuled", videosAnnuled);
        PlayerPrefs.SetInt("LastCareerLevelPlayed", LastCareerLevelPlayed);
        PlayerPrefs.SetFloat("gas", _gas);
        PlayerPrefs.SetInt("Stars_BestScore", _stars_BestScore);
        PlayerPrefs.SetInt("Number_of_sessions", Number_of_sessions);
    }

    #region gas timer
    /// <summary>
    /// Stored as DateTime.ToBinary text; never set reads as DateTime.MinValue, so the free tank is
    /// ready.
    /// </summary>
    public static DateTime GetLastTimeForGas()
    {
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastTimeForGas", "0")));
    }

    public static void SetLastTimeForGas()
    {
        PlayerPrefs.SetString("LastTimeForGas", DateTime.Now.ToBinary().ToString());
    }

    /// <summary>
    /// Set when an empty tank starts the 10 minute wait; BuyGas clears it, so the next empty tank
    /// starts a new wait.
    /// </summary>
    public static bool IsGasRestartedTimerPreff
    {
        get { return PlayerPrefs.GetInt("GasRestartedTimer", 0) == 1; }
    }

    public static void SetGasRestartedTimerPreff()
    {
        PlayerPrefs.SetInt("GasRestartedTimer", 1);
    }

    /// <summary>
    /// Dates the last gas time 10 minutes back, so the free tank is ready now.
    /// </summary>
    public static void SetOneFreeGas()
    {
        PlayerPrefs.SetString("LastTimeForGas", DateTime.Now.AddSeconds(-600).ToBinary().ToString());
    }

    /// <summary>
    /// Fills the tank; FillGasButton charges for it.
    /// </summary>
    public static void BuyGas()
    {
        gas = 1;
        PlayerPrefs.SetInt("GasRestartedTimer", 0);
    }
    #endregion

    /// <summary>
    /// Marks career level id as done (its reward received, which MissionPanel opens the next mission
    /// by) and opens the next career level.
    /// </summary>
    public static void SetCareerLevelCompleted(int id)
    {
        LevelsManager.Levels_Career[id].levelStatistic.IsRewardReceived = true;
        if (id + 1 < LevelsManager.Levels_Career.Count)
            LevelsManager.Levels_Career[id + 1].SetLevel_accesible();
        Save();
    }
}

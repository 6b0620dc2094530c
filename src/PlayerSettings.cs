/*
 * Keeps the player's progress, options and car customisation in static fields and persists them in
 * PlayerPrefs. The static constructor runs on first use of the class: InicializeAbilities fills
 * the ability list, then load writes a few default possession and part entries and reads the
 * stored counters. save writes most counters back and ends with saveScore, which also grants score
 * achievements. The leaderboard, speed record, mystery values and per-car parts are read and
 * written by their own methods, with keys that must match between each save and load.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSettings
{
    public const float convert = 2.5F;
    public const float KMtoMIL = 0.6213712F;
    /// <summary>
    /// Matches the entry count of the KM and MIL tables, 32 each.
    /// </summary>
    public const int speedsCount = 32;
    private const int SmallArray = 32;
    public const int leaderBoard_score_length = 5;

    #region score and misc
    public static int onLevel_mysteryBox = 0;
    public static int onLevel_boost = 0;
    public static int onLevel_gold = 0;
    public static int onLevel_dmg = 0;
    public static int onLevel_health = 0;
    public static string www = "0";

    public static List<ability> abilities = new List<ability>();
    
    #endregion

    public static bool isKM = true;
    public static string KMstring = "km/h";
    public static string MILstring = "MPH";
    /// <summary>
    /// Speed steps in km/h; each MIL entry at the same index is roughly the km/h value times
    /// KMtoMIL rounded to 5, e.g. 40 → 25 and 780 → 485.
    /// </summary>
    public static int[] KM =
        {40, 65, 80, 105, 120, 145, 185, 210, 225, 250, 265, 290, 305, 330, 370, 395, 410, 435, 450, 475, 515, 555, 580, 595, 620, 635, 660, 700, 725, 740, 765, 780};

    public static int[] MIL =
        {25, 40, 50, 65, 75, 90, 115, 130, 140, 155, 165, 180, 190, 205, 230, 245, 255, 270, 280, 295, 320, 345, 360, 370, 385, 395, 410, 435, 450, 460, 475, 485};

    public static currencies currency = currencies.Euro;
    public static string EuroString = "€";
    public static string DolarString = "$";

    public static bool summary = false;

    public static float speed = 0;
    public static int score = 0;
    public static bool isSpeedRecord = false;
    public static bool isScoreRecord = false;

    public static GameObject[] carPrefabs;
    public static GameObject[] score_texts;

    public static int carPrefab = 0;

    private static int _totalScore = 0;
    private static int _nitro = 0;
    private static int _health = 0;
    private static int _time_shift = 0;

    public static int postedus = 0;
    public static int afterk = 0;
    public static int lastShareGameCount = 0;
    public static int startBought = 0;
    public static int GreatBought = 0;
    public static int fbscore = 0;
    public static int isBuyed = 0;
    public static int swipe = 1;
    public static int totalGames = 0;
    public static int planeDefeatNumber = 0;
    public static int doublePack = 0;
    public static int phantom = 0;
    public static int tooth = 0;
    public static int likeASir = 0;
    public static int likeASirON = 0;
    public static int toothON = 0;

    public static float speedRecord;
    /// <summary>
    /// Holds successive records, newest first; it is filled from storage only by loadLeaderBoards
    /// or newScore.
    /// </summary>
    public static int[] leaderBoard_score = new int[leaderBoard_score_length];

    public PlayerSettings()
    {
    }

    /// <summary>
    /// Static field initializers run before this body, so abilities already exists when
    /// InicializeAbilities adds to it.
    /// </summary>
    static PlayerSettings()
    {
        InicializeAbilities();
        load();
    }

    #region accessing boost info

    /// <summary>
    /// Clears the five per-level collection counters; the ability list and the totals are
    /// untouched.
    /// </summary>
    public static void zeroOnLevelCollected()
    {
        onLevel_dmg = 0;
        onLevel_gold = 0;
        onLevel_boost = 0;
        onLevel_health = 0;
        onLevel_mysteryBox = 0;
    }


    #endregion


    /// <summary>
    /// Appends four abilities, so the list indices are 0 time shift, 1 nitro capacity, 2 HP
    /// capacity and 3 gold multiplier; each gets five addLevel calls whose first argument rises
    /// from 0. Calling it again appends another four.
    /// </summary>
    public static void InicializeAbilities()
    {
        ability timeShiftAbility = new ability("TIME SHIFT");
        abilities.Add(timeShiftAbility);
        timeShiftAbility.info = "time shift duration";
        timeShiftAbility.pre_format = string.Empty;
        timeShiftAbility.post_format = "sec";
        timeShiftAbility.addLevel(0, 1);
        timeShiftAbility.addLevel(100, 2);
        timeShiftAbility.addLevel(400, 3);
        timeShiftAbility.addLevel(800, 4);
        timeShiftAbility.addLevel(1600, 5);

        ability nitroCapacity = new ability("NITRO CAPACITY");
        abilities.Add(nitroCapacity);
        nitroCapacity.info = "nitro capacity";
        nitroCapacity.pre_format = string.Empty;
        nitroCapacity.post_format = string.Empty;
        nitroCapacity.addLevel(0, 10);
        nitroCapacity.addLevel(1000, 20);
        nitroCapacity.addLevel(4000, 30);
        nitroCapacity.addLevel(20000, 40);
        nitroCapacity.addLevel(80000, 50);

        ability healthCapacity = new ability("HP CAPACITY");
        abilities.Add(healthCapacity);
        healthCapacity.info = "health pack capacity";
        healthCapacity.pre_format = string.Empty;
        healthCapacity.post_format = string.Empty;
        healthCapacity.addLevel(0, 1);
        healthCapacity.addLevel(2000, 2);
        healthCapacity.addLevel(8000, 3);
        healthCapacity.addLevel(40000, 4);
        healthCapacity.addLevel(80000, 8);


        ability goldMultiplier = new ability("GOLD MULTIPLIER");
        abilities.Add(goldMultiplier);
        goldMultiplier.info = "multiplier of golden crates value";
        goldMultiplier.pre_format = "x";
        goldMultiplier.post_format = string.Empty;
        goldMultiplier.addLevel(0, 2);
        goldMultiplier.addLevel(2000, 3);
        goldMultiplier.addLevel(8000, 4);
        goldMultiplier.addLevel(25000, 6);
        goldMultiplier.addLevel(100000, 10);
    }


    /// <summary>
    /// Scales game speed by convert, and also by KMtoMIL for miles; the added 0.5 makes truncation
    /// to an int round to nearest. Example: 40 gives 100.5 km/h or about 62.6 mph.
    /// </summary>
    public static float returnSpeedInUnits(float speed)
    {
        if (isKM)
            return PlayerSettings.convert * speed + 0.5f;
        else
            return PlayerSettings.convert * speed * KMtoMIL + 0.5f;
    }

    public static string UnitString()
    {
        if (isKM)
            return KMstring;
        else
            return MILstring;
    }

    public static string currencyString()
    {
        if (currency == currencies.Euro)
            return EuroString;
        else if (currency == currencies.Dolar)
            return DolarString;
        else
            return string.Empty;
    }

    /// <summary>
    /// Setting the value only changes memory; it reaches PlayerPrefs when saveScore or save runs.
    /// </summary>
    public static int totalScore
    {
        get
        {
            return PlayerSettings._totalScore;
        }
        set
        {
            PlayerSettings._totalScore = value;

        }
    }

    public static int nitro
    {
        get { return _nitro; }
        set { _nitro = value; }
    }

    public static int health
    {
        get { return _health; }
        set { _health = value; }
    }

    public static int time_shift
    {
        get { return _time_shift; }
        set { _time_shift = value; }
    }

    public static void saveIsKM()
    {
        // Stored as 1 for kilometres and 0 for miles, the form that loadIsKM compares against.
        PlayerPrefs.SetInt("KM", isKM ? 1 : 0);
    }

    public static void loadIsKM()
    {
        // The default 1 keeps a fresh install in kilometres, as the field starts, until the unit is saved.
        isKM = PlayerPrefs.GetInt("KM", 1) == 1;
    }
    #region saveScore
    /// <summary>
    /// The thresholds are cumulative: a total of 150000 triggers achievements 11 and 12 but not 13.
    /// The controller's achievement check runs only when MainMenuCamera.instance tests true.
    /// </summary>
    public static void saveScore()
    {
        PlayerPrefs.SetInt("totalScore", _totalScore);
        if (totalScore >= 10000)
            Achievements.checkAndSet(11);
        if (totalScore >= 100000)
            Achievements.checkAndSet(12);
        if (totalScore >= 1000000)
            Achievements.checkAndSet(13);
        if (MainMenuCamera.instance)
            MainMenuControler.instance.checkAchievements();
    }
    #endregion
    public static void saveControl()
    {
        PlayerPrefs.SetInt("swipe", swipe);
    }

    /// <summary>
    /// Each key here must match the one load reads, e.g. "postedus1" and "planeDefeatNumber2", or
    /// the value is lost at the next start. It does not write CurrentCar, the mystery values, the
    /// unit flag or the leaderboard.
    /// </summary>
    public static void save()
    {
        PlayerPrefs.SetInt("DoublePack", doublePack);
        PlayerPrefs.SetInt("buyed", isBuyed);
        PlayerPrefs.SetInt("fbscore",fbscore);
        PlayerPrefs.SetInt("postedus1",postedus);
		PlayerPrefs.SetInt("lastShareGameCount", lastShareGameCount);
        PlayerPrefs.SetInt("afterk1", afterk);
        PlayerPrefs.SetInt("startbought", startBought);
        PlayerPrefs.SetInt("great", GreatBought);
        PlayerPrefs.SetInt("nitro", _nitro);
        saveControl();
        PlayerPrefs.SetInt("totalGames", totalGames);
        PlayerPrefs.SetInt("nitro", _nitro);
        PlayerPrefs.SetInt("health", _health);
        PlayerPrefs.SetInt("time_shift", _time_shift);
        saveScore();
        PlayerPrefs.SetInt("planeDefeatNumber2", planeDefeatNumber);
    }

    /// <summary>
    /// Writes straight to PlayerPrefs, so a defeat persists without a full save; GameModeList
    /// unlocks Airport once this reaches 20.
    /// </summary>
    public static void PlaneDefeat()
    {
        planeDefeatNumber++;
        PlayerPrefs.SetInt("planeDefeatNumber2", planeDefeatNumber);
    }

    /// <summary>
    /// Reads the same five keys that saveMyster writes, each defaulting to 0.
    /// </summary>
    public static void loadMystery()
    {
        phantom = PlayerPrefs.GetInt("phantom", 0);
        likeASir = PlayerPrefs.GetInt("likeASir", 0);
        tooth = PlayerPrefs.GetInt("tooth", 0);
        likeASirON = PlayerPrefs.GetInt("likeASirON", 0);
        toothON = PlayerPrefs.GetInt("toothON", 0);
    }

    public static void saveMyster()
    {
        PlayerPrefs.SetInt("phantom", phantom);
        PlayerPrefs.SetInt("likeASir", likeASir);
        PlayerPrefs.SetInt("tooth", tooth);
        PlayerPrefs.SetInt("likeASirON", likeASirON);
        PlayerPrefs.SetInt("toothON", toothON);
    }

    /// <summary>
    /// Runs once, from the static constructor. The first six writes happen on every start, so car
    /// 1's spoilers and car 3's paint are set to 1 and their possession flags are set before
    /// anything is read.
    /// </summary>
    private static void load()
    {
        PlayerSettings.saveFrontSpoiler(1, 1);
        PlayerSettings.saveRearSpoiler(1, 1);
        PlayerSettings.saveCarpaint(3, 1);

        loadIsKM();


        loadMystery();

        #region possesion
        // Keys are built by concatenation, e.g. CarpaintPossesion3index1; the spoiler keys include
        // the string form of the itemTypes value.
        PlayerPrefs.SetInt("SpoilerPossesion" + "1" + " " + itemTypes.FrontSpoiler + " " + "1", 1);
        PlayerPrefs.SetInt("SpoilerPossesion" + "1" + " " + itemTypes.RearSpoiler + " " + "1", 1);
        PlayerPrefs.SetInt("CarpaintPossesion" + 3 + "index" + 1, 1);
        #endregion
        // Missing keys fall back to these defaults: 5 nitro, 1 health, -1 for lastShareGameCount
        // and 0 for the rest.
        isBuyed = PlayerPrefs.GetInt("buyed", 0);
        fbscore = PlayerPrefs.GetInt("fbscore", 0);
        totalGames = PlayerPrefs.GetInt("totalGames", 0);
        planeDefeatNumber = PlayerPrefs.GetInt("planeDefeatNumber2", 0);
        startBought = PlayerPrefs.GetInt("startbought", 0);
        GreatBought = PlayerPrefs.GetInt("great", 0);
        lastShareGameCount = PlayerPrefs.GetInt("lastShareGameCount", -1);
        postedus = PlayerPrefs.GetInt("postedus1", 0);
        afterk = PlayerPrefs.GetInt("afterk1", 0);
        swipe = PlayerPrefs.GetInt("swipe", 0);
        _totalScore = PlayerPrefs.GetInt("totalScore", 0);
        _nitro = PlayerPrefs.GetInt("nitro", 5);
        _health = PlayerPrefs.GetInt("health", 1);
        _time_shift = PlayerPrefs.GetInt("time_shift", 0);
        carPrefab = PlayerPrefs.GetInt("CurrentCar", 0);
        doublePack = PlayerPrefs.GetInt("DoublePack", 0);
    }

    /// <summary>
    /// Clears every stored key, GameMode included, but leaves the static fields as they are,
    /// because load does not run again.
    /// </summary>
    public static void reset()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Per-car keys are a prefix plus the car number, e.g. car 3's paint under "Carpaint3"; the
    /// per-car load methods return 0 when nothing is stored.
    /// </summary>
    public static void saveCarpaint(int car, int carpaint)
    {
        PlayerPrefs.SetInt("Carpaint" + car, carpaint);
    }

    public static int loadCarpaint(int car)
    {
        return PlayerPrefs.GetInt("Carpaint" + car, 0);
    }

    public static void saveNeon(int car, int neon)
    {
        PlayerPrefs.SetInt("Neon" + car, neon);
    }

    public static int loadNeon(int car)
    {
        return PlayerPrefs.GetInt("Neon" + car, 0);
    }

    public static void saveRims(int car, int rims)
    {
        PlayerPrefs.SetInt("Rims" + car, rims);
    }

    public static int loadRims(int car)
    {
        return PlayerPrefs.GetInt("Rims" + car, 0);
    }

    public static void saveFrontSpoiler(int car, int frontSpoiler)
    {
        PlayerPrefs.SetInt("SpoilerFront" + car, frontSpoiler);
    }

    public static void saveRearSpoiler(int car, int rearSpoiler)
    {
        PlayerPrefs.SetInt("SpoilerRear" + car, rearSpoiler);
    }

    public static int loadFrontSpoiler(int car)
    {
        return PlayerPrefs.GetInt("SpoilerFront" + car, 0);
    }

    public static int loadRearSpoiler(int car)
    {
        return PlayerPrefs.GetInt("SpoilerRear" + car, 0);
    }

    /// <summary>
    /// Keys run from leaderBoard_score0 to leaderBoard_score4; missing ones read as 0.
    /// </summary>
    public static void loadLeaderBoards()
    {
        for (int i = 0; i < leaderBoard_score_length; i++)
        {
            leaderBoard_score[i] = PlayerPrefs.GetInt("leaderBoard_score"+i, 0);
        }
    }

    static private void saveLeaderBoards()
    {
        for (int i = 0; i < leaderBoard_score_length; i++)
        {
            PlayerPrefs.SetInt("leaderBoard_score" + i, leaderBoard_score[i]);
        }
    }

    /// <summary>
    /// Re-reads the stored record on each call, and a tie counts as a new record. Returns 1 and
    /// stores speed when it is at least the record, otherwise 0.
    /// </summary>
    public static int newSpeed()
    {
        speedRecord = PlayerPrefs.GetFloat("speedRecord", 0);
        if (speed >= speedRecord)
        {
            speedRecord = speed;
            PlayerPrefs.SetFloat("speedRecord", speed);
            isSpeedRecord = true;
            return 1;
        }
        else
        {
            isSpeedRecord = false;
            return 0;
        }
    }

    /// <summary>
    /// Reloads the board first, so unsaved in-memory changes are dropped. Only a value at least
    /// equal to the top score is inserted: with [500,300,0,0,0], 700 shifts everything down one,
    /// drops the last entry and gives [700,500,300,0,0], while 400 returns 0 and leaves the board
    /// unchanged.
    /// </summary>
    public static int newScore(int _value)
    {
        loadLeaderBoards();
        score = _value;
        if (leaderBoard_score[0] > _value)
        {
            isScoreRecord = false;
            return 0;
        }
        for (int i = leaderBoard_score_length - 1; i > 0; i--)
        {
            leaderBoard_score[i] = leaderBoard_score[i - 1];
        }
        leaderBoard_score[0] = _value;
        saveLeaderBoards();
        isScoreRecord = true;
        return 1;
    }
}

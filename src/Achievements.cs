using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's 22 achievements, by id. Each is kept in PlayerPrefs once had; GoogleHash is its id on
/// the game services.
/// </summary>
public class Achievements
{
    public class AchievementT
    {
        public bool have;
        public string GoogleHash;
    }

    public static List<AchievementT> ListOfAchievements = new List<AchievementT>();

    static Achievements()
    {
        for (int i = 0; i < 22; i++)
            ListOfAchievements.Add(new AchievementT { have = PlayerPrefs.GetInt("achievement" + i, 0) == 1, GoogleHash = "YOUR_GPG_ACHIEVEMENT_ID_" + i });
    }

    /// <summary>
    /// Marks achievement id as had and unlocks it on the game services; one already had is left as
    /// it is.
    /// </summary>
    public static void checkAndSet(int id)
    {
        AchievementT achievement = ListOfAchievements[id];
        if (achievement.have)
            return;
        achievement.have = true;
        PlayerPrefs.SetInt("achievement" + id, 1);
        PlayGameServices.unlockAchievement(achievement.GoogleHash, true);
    }
}

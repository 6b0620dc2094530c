using UnityEngine;

/// <summary>
/// Real time for what moves while the game is paused: deltaTime is the real seconds since the last
/// frame, whatever Time.timeScale is, and TotalTimeSpendedInInapp adds them up across sessions in
/// PlayerPrefs.
/// </summary>
public class TimeManager : SingletonBehaviour<TimeManager>
{
    /// <summary>
    /// Pauses and resumes the game as GuiManager.FastPause and FastUnPause do.
    /// </summary>
    public class PauseT
    {
        public void Switch()
        {
            if (Time.timeScale == 0)
                TurnOff();
            else
                GuiManager.FastPause();
        }

        public void TurnOff()
        {
            GuiManager.FastUnPause();
        }
    }

    public static PauseT Pause = new PauseT();

    public float deltaTime;
    public float TotalTimeSpendedInInapp;
    private float lastRealtime;

    void Awake()
    {
        lastRealtime = Time.realtimeSinceStartup;
        TotalTimeSpendedInInapp = PlayerPrefs.GetFloat("TotalTimeSpendedInInapp", 0);
    }

    void Update()
    {
        deltaTime = Time.realtimeSinceStartup - lastRealtime;
        lastRealtime = Time.realtimeSinceStartup;
        TotalTimeSpendedInInapp += deltaTime;
        PlayerPrefs.SetFloat("TotalTimeSpendedInInapp", TotalTimeSpendedInInapp);
    }
}

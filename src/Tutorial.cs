using UnityEngine;

/// <summary>
/// The how-to-play hints over the HUD, shown each run until they have been gone through once
/// (PlayerPrefs "tutorial"): one step shows at a time and a touch moves on to the next. The start,
/// each further step and the end go to EventTrackManager.Tutorial (0, 1, 2). A window hides it for
/// the rest of the run.
/// </summary>
public class Tutorial : MenuButton
{
    public GameObject[] steps;
    int step;

    public void InitTutorial()
    {
        step = 0;
        ShowStep();
        bool show = PlayerPrefs.GetInt("tutorial", 0) == 0;
        ShowHide(show);
        if (show) SingletonBehaviour<EventTrackManager>.instance.Tutorial(0);
    }

    public void ShowHide(bool show)
    {
        gameObject.SetActive(show);
    }

    void ShowStep()
    {
        for (int i = 0; i < steps.Length; i++) steps[i].SetActive(i == step);
    }

    public override void OnTouch()
    {
        step++;
        if (step < steps.Length)
        {
            ShowStep();
            SingletonBehaviour<EventTrackManager>.instance.Tutorial(1);
            return;
        }
        PlayerPrefs.SetInt("tutorial", 1);
        SingletonBehaviour<EventTrackManager>.instance.Tutorial(2);
        ShowHide(false);
    }
}

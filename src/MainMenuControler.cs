using UnityEngine;

/// <summary>
/// Moves the main menu between its screens through MainMenuCamera and keeps the screen Back
/// returns to: the screen the menu starts on, unless SetBack named another for the next Back.
/// Screens are given by their MenuCamera id, which is the marker's index in MainMenuCamera.cameras.
/// </summary>
public class MainMenuControler : SingletonBehaviour<MainMenuControler>
{
    public MenuCamera Garage;
    public MenuCamera MissionMenu;
    public MenuCamera Stores;

    public TextMesh totalScoreText;
    public TextMesh cashText;

    int startId;
    int backId;

    /// <summary>
    /// The camera jumps to the screen the menu starts on.
    /// </summary>
    void Start()
    {
        startId = backId = MainMenuCamera.instance.currentCameraIndex;
        MainMenuCamera.instance.quickMenuCamera(startId);
        updateGuiScore();
    }

    /// <summary>
    /// quick jumps to the screen, else the camera eases there. The screen left gets HideHandler, the
    /// new one ShowHandler, and its entry is reported under its SWRVE_EventName.
    /// </summary>
    public void ChangeMenuCamera(int id, bool quick)
    {
        int left = MainMenuCamera.instance.currentCameraIndex;
        if (quick)
            MainMenuCamera.instance.quickMenuCamera(id);
        else
            MainMenuCamera.instance.setCurrentCameraIndex(id);
        if (_Menu_LeveL_EventDispatcher.HideHandler != null)
            _Menu_LeveL_EventDispatcher.HideHandler(left);
        if (_Menu_LeveL_EventDispatcher.ShowHandler != null)
            _Menu_LeveL_EventDispatcher.ShowHandler(id);
        SingletonBehaviour<EventTrackManager>.instance.UiEvent(MainMenuCamera.instance.cameras[id].GetComponent<MenuCamera>().SWRVE_EventName + ".enter");
    }

    public void SetBack(int id)
    {
        backId = id;
    }

    public void back()
    {
        ChangeMenuCamera(backId, false);
        backId = startId;
    }

    /// <summary>
    /// Reports the roadblock eventName names, then opens the gold store.
    /// </summary>
    public void NeedMoreCash(string eventName)
    {
        SingletonBehaviour<EventTrackManager>.instance.RoadBlock(eventName);
        MorePacks.ShowMoreGold(null);
    }

    /// <summary>
    /// The booster packs (nitro, shield and health) are sold in the Garage.
    /// </summary>
    public void BoosterPacks()
    {
        ChangeMenuCamera(Garage.id, false);
    }

    public void updateGuiScore()
    {
        totalScoreText.text = DotString.Convert(PlayerSettings.totalScore);
        cashText.text = DotString.Convert(GameSettings.Cash);
    }

    /// <summary>
    /// Grants the lifetime score achievements that PlayerSettings.saveScore asks for: 11, 12 and
    /// 13 at 10 000, 100 000 and 1 000 000.
    /// </summary>
    public void checkAchievements()
    {
        int[] limits = { 10000, 100000, 1000000 };
        for (int i = 0; i < limits.Length; i++)
            if (PlayerSettings.totalScore >= limits[i])
                Achievements.checkAndSet(11 + i);
    }
}

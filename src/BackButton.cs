using UnityEngine;

/// <summary>
/// A window's back button: each time it is enabled GuiManager.SetupBackButton gives it the window
/// to go back to, and a touch goes back there (or resumes play when there is none).
/// </summary>
public class BackButton : MenuButton
{
    public GameObject backMenu;

    void OnEnable()
    {
        SingletonBehaviour<GuiManager>.instance.SetupBackButton(this);
    }

    public override void OnTouch()
    {
        SingletonBehaviour<GuiManager>.instance.Back(backMenu);
    }
}

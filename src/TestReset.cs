/*
 * On touch, erases every PlayerPrefs key, then refreshes the menu score display and loads car 0's
 * settings.
 */
using UnityEngine;

public class TestReset : MenuButton
{
    public GameObject Parent;
    void Awake()
    {
    }
    public void Start()
    {
    }
    public override void OnTouch()
    {
        Debug.Log("reset");
        PlayerSettings.reset();
        MainMenuControler.instance.updateGuiScore();
        MainMenu_CarControler.instance.GetSettingsForCar(0);
    }
}

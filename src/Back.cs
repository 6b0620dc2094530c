/*
 * Menu button whose touch makes the main menu controller go back.
 */
using UnityEngine;

public class Back : MenuButton
{
    GameObject character;
    void Awake()
    {
    }
    public void Start()
    {
    }
    public override void OnTouch()
    {
        MainMenuControler.instance.back();
    }
}

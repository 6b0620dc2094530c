using System;
using UnityEngine;

/// <summary>
/// An on/off button: a touch calls OnTouched, and Change shows the on or the off look.
/// </summary>
public class ButtonSwitcher : MenuButton
{
    public Action OnTouched;
    public GameObject on;
    public GameObject off;

    public override void OnTouch()
    {
        if (OnTouched != null)
            OnTouched();
    }

    public void Change(bool isOn)
    {
        on.SetActive(isOn);
        off.SetActive(!isOn);
    }
}

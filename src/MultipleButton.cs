/*
 * Passes one touch on to every button in the list, in array order.
 */
using UnityEngine;

public class MultipleButton : MenuButton {
    public MenuButton[] buttons;

    public override void OnTouch() {
        foreach (MenuButton b in buttons) {
            b.OnTouch();
        }
    }
}

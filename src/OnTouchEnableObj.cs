/*
 * On touch, hides every object in objects, then shows every object in objectsToShow. An object in
 * both lists ends up shown, because showing runs second.
 */
using UnityEngine;

public class OnTouchEnableObj : MenuButton {

    public GameObject[] objects;
    public GameObject[] objectsToShow;

    public override void OnTouch()
    {
        foreach (GameObject g in objects) 
        {
            g.SetActive(false);
        }

        foreach (GameObject g in objectsToShow)
        {
            g.SetActive(true);
        }
    }
}

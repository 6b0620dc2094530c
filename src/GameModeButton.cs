/*
 * Menu button that, on start and on every touch, shows only the first entry of icons and hides all
 * the others.
 */
using UnityEngine;

public class GameModeButton : MenuButton {
    public TextMesh info;
    public GameObject[] icons;
    public GameObject locked;

	// Use this for initialization
	void Start () {

        ChangeMode();
	}
    /// <summary>
    /// Activates toShow and deactivates every other icon; a toShow that is not in the array hides
    /// them all.
    /// </summary>
    void HideAndShow(GameObject toShow)
    {
        foreach (GameObject go in icons)
        {
            if (go != toShow)
            {
                go.SetActive(false);
            }
            else
            {
                
                go.SetActive(true);
            }
        }
    }

    void ChangeMode() {
		HideAndShow(icons[0]);
    }

    public override void OnTouch() {
        ChangeMode();

    }

}

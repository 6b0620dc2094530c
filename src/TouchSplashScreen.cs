using UnityEngine;

public class TouchSplashScreen : MenuButton
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Any touch on the splash screen leaves for the main menu scene.
    /// </summary>
    override public void OnTouch()
    {
        Application.LoadLevel(LevelsManager.MainMenuName);
    }
}

using UnityEngine;

//--------------EXIT BUTTON--------
//gets back to mainMenu when exitting the game level
//is also used in SaveMeMenu

public class Exit : MenuButton
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	/// <summary>
	/// Unpausing before the load keeps timeScale at 1 in the main menu, and stats are saved before
	/// the scene goes.
	/// </summary>
	override public void OnTouch()
	{
		this.GetComponent<TextMesh>().text = "LOADING";
		//unpause the game
		pause.instance.turnOff();
		//save player stats
		PlayerManager.instance.Save();
		//load mainMenu
		Application.LoadLevel(LevelsManager.MainMenuName);
	}
}

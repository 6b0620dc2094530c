using UnityEngine;

//resume button, what do you think
public class Resume: MenuButton
{
	public GameObject darkSpoot;
	
	// Use this for initialization
	void Start ()
	{
		//this is a spoot that should stop a dark color from showing up on screen
		//i don't know why it works exactly, it didn't in another place. I didn't understand,
		//it just worked .__. ._.
		darkSpoot.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	override public void OnTouch()
	{
		// pause.OnTouch toggles, so this resumes only while the pause state is 1, and it does
		// nothing after the player is killed.
		pause.instance.OnTouch(); //just act like pause button was pressed
		//since the pause that is paused has the last state of this._pause, the game will be resumed
		//(it works)
	}
}

using UnityEngine;

public class Cheat: MenuButton
{
	public Zdrapka timer;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	/// <summary>
	/// Touch only forwards to the timer's Cheat.
	/// </summary>
	override public void OnTouch()
	{		
		timer.Cheat();
	}
}

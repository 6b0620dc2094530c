using UnityEngine;
using System.Collections.Generic;

public class pause: MenuButton
{
	private static pause _instance;
	
	public static pause instance
	{
		get
		{
	        return _instance;
		}
	}
	
	//Lock is needed to prevent Pause button spamming (seemed like a good idea at a time)
	public int Lock;
	
	//pause objects are those labels saying PAUSED and buttons to return to main menu and resume the game
	public GameObject[] toShow;
	
	public int _pause;
	
	// Use this for initialization
	void Start () 
	{	
		this.Lock = 0;
		this._pause = 0;
		foreach(GameObject toBeShown in toShow)
		{
			toBeShown.SetActive(false);
		}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so at 0.1 the 0.005 s wait lasts about 0.05 s of real time
	/// before the full freeze.
	/// </summary>
	IEnumerator<WaitForSeconds> runPause()
	{
		Debug.Log("RUNPAUSE");
		this.Lock = 1;
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(.005f);
		Time.timeScale = 0f;
		CameraManager.instance.pause = 1;
		this.Lock = 0;
	}
	
	/// <summary>
	/// Resets the camera and timeScale but leaves _pause and the shown objects unchanged.
	/// </summary>
	public void turnOff()
	{
		CameraManager.instance.pause = 0;
		Time.timeScale = 1f;
	}
	
	override public void OnTouch()
	{
		// Touches are ignored once the player is killed, and while runPause is between its steps.
		if(this.Lock == 1) return;
		if(!PlayerManager.instance.killed)
		{
			// Toggles between 0 and 1.
			this._pause = (this._pause+1)%2;
			if(this._pause == 0) foreach(GameObject toBeShown in this.toShow)
    		{
    			toBeShown.SetActive(false);
    		}
    		else foreach(GameObject toBeShown in this.toShow)
    		{
    			toBeShown.SetActive(true);
    		}
			// Lock is 1 while runPause is between its two steps.
			if(this._pause == 1 && this.Lock == 0)
    		{
				StartCoroutine(runPause());
			}
			if(this._pause == 0 && this.Lock == 0)
			{
    			CameraManager.instance.pause = 0;
				Time.timeScale = 1f;
    		}
		}
	}
}

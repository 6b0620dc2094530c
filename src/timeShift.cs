using UnityEngine;
using System.Collections.Generic;

//script for time shift button
public class timeShift : MenuButton
{
	private static timeShift _instance;
	public static timeShift instance
	{
		get
		{
	        return _instance;
		}
	}

	//see pause.cs for more info about this variable
	public int Lock;
	
	// Use this for initialization
	void Start () 
	{
		Lock = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Disabling the button stops runShift, so its lock is released here.
	void OnDisable()
	{
		Lock = 0;
	}
	
	/// <summary>
	/// The wait is in scaled time, so at 0.5 a value of 3 lasts 6 real seconds. Values outside 1..5
	/// restore speed at once.
	/// </summary>
	IEnumerator<WaitForSeconds> runShift()
	{
		Time.timeScale = 0.5f;
		
		switch(PlayerSettings.abilities[0].currentVal())
		{
		case 1:
			yield return new WaitForSeconds(1f);
			break;
		case 2:
			yield return new WaitForSeconds(2f);
			break;
		case 3:
			yield return new WaitForSeconds(3f);
			break;
		case 4:
			yield return new WaitForSeconds(4f);
			break;
		case 5:
			yield return new WaitForSeconds(5f);
			break;
		}
		
		Time.timeScale = 1f;
		Lock = 0;
	}
		
	override public void OnTouch()
	{
		if(Lock == 1)return;
		
		// A charge is spent only if at least one is left, and the player's TimeShiftIs drops with
		// it.
		if(PlayerSettings.time_shift >= (1))
		{
			PlayerSettings.time_shift--;
			PlayerManager.instance.TimeShiftIs--;
			Lock = 1;
			StartCoroutine(runShift());
		}
	}
}

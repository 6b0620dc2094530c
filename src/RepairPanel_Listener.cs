/*
 * Shows this object while health remains and hides it otherwise, or the reverse when Show is
 * false.
 */
using UnityEngine;

public class RepairPanel_Listener : Hard_Menu_Event_Listener
{
	public bool Show = true;
	bool SaveMe;
	void Awake ()
	{
		id = 1;
	}
	
	public override void OnUpdate ()
	{
		if(GameSettings.health > 0)
		{
			gameObject.SetActive(Show);		
		} 	
		else
		{
			gameObject.SetActive(!Show);
		}
	}
}

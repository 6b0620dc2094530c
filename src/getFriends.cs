/*
 * When Facebook is logged in, touching the button requests scores from facebookMgr.
 */
using UnityEngine;

public class getFriends : MenuButton {
	public override void OnTouch(){
		Debug.Log("fb friends");
		if(facebookMgr.IsLoggedIn())
		{
			facebookMgr.GetScore();
		}
	}	
}

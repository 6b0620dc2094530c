/*
 * Touching this menu button opens the Facebook share dialog through facebookMgr.
 */
using UnityEngine;

public class FacePost : MenuButton {
	public override void OnTouch(){
		facebookMgr.ShareDialog();	
	}
}

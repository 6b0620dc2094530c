using UnityEngine;

/// <summary>
/// On touch, the player is logged into Facebook. Scores are fetched once the login completes, and
/// the button hides itself while logged in.
/// </summary>
public class facebookLogin :  MenuButton {
	//probuje zalogować gracza kiedy ten klika na przycisk

	bool fbGetScore;
	// Update is called once per frame
	void Update () 
	{
		// This is polled every frame because login finishes later than the touch. GetScore runs
		// once, and the button hides on a later frame.
		if(fbGetScore)
		{
			if(facebookMgr.IsLoggedIn())
			{
				facebookMgr.GetScore();
				fbGetScore=false;
			}
		}
		else
		{
			if(facebookMgr.IsLoggedIn())
			{
				gameObject.SetActiveRecursively(false);
			}
		}
	}
	public override void OnTouch()
	{
		if(!facebookMgr.IsLoggedIn()){
			FacebookAndroid.init(false);
		}
		Debug.Log("Facebook logging");
		
		if(!facebookMgr.IsLoggedIn())
		{
			Debug.Log("Facebook new");
			facebookMgr.LogIn();
			fbGetScore = true;
		}
		else
		{
			
			fbGetScore = true;
		}
		
		fbGetScore = true;
	}
}

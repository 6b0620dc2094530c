/*
 * A menu button that runs one Facebook action chosen by its type, shows its state through
 * GameObject groups and an icon, and grants rewards on success. OnEnable picks a state. It shows
 * loading if a request is still in flight, and disabled if the share_app locker is not Available
 * or the matching fan-page flag is already set. Otherwise it shows the ready state. OnTouch marks
 * processing, shows loading and passes OnProcessingFinished to the FacebookController call for the
 * type. That callback clears processing and either shows the crash state or consumes the reward
 * and saves GameSettings.
 */
using UnityEngine;
using Facebook;

public class FBButton : MenuButtonSWRVE {

    public ShareTypes type;

    public GameObject[] OnProcessingFinishedStuff;
    public GameObject[] BeforeClickStuff;
    public GameObject[] OnLoadingStuff;
    public GameObject[] OnFaildStuff;
    public GameObject[] OnDisabledStuff;

    /// <summary>
    /// Set by OnTouch and cleared only in OnProcessingFinished. While it is true, OnEnable shows
    /// the loading state instead of re-checking availability, so reopening the menu mid-request
    /// keeps the loading view.
    /// </summary>
    public bool processing = false;

    public FaceBookIcon icon;
	/// <summary>
	/// Created in OnEnable only for shareApplication. ConsumeSuccess consumes whichever locker is
	/// non-null.
	/// </summary>
	private SingleEventPerDay locker_DAY;
	private SingleEvent locker_LIFE;
	private void OnOff(GameObject[] objects, bool state)
	{
		foreach(GameObject go in objects)
			go.SetActive(state);
	}
	
	private void OnEnable()
	{	
		if(processing)
		{
			OnLoading();
			return;
		}
		
		// The type checks are independent ifs. postSceenshot matches none of them, so such a
		// button keeps its objects and collider as they were.
		if(type == ShareTypes.shareApplication)
		{
			locker_DAY = new SingleEventPerDay("share_app");
			if(locker_DAY.Available){
				SetupButton();
			} else {
				OnDisabled();
			}
		}
		if(type == ShareTypes.likeAKFanpage){
			if(GameSettings.ak_fanpage_liked == 0 ){
				SetupButton();
			} else {
				OnDisabled();
			}
		}
		
		if(type == ShareTypes.likeApplicationFanpage){
			if(GameSettings.fo_fanpage_liked == 0 ){
				SetupButton();
			} else {
				OnDisabled();
			}
		}
		
		if(type == ShareTypes.shareNewScore){
			SetupButton();
		}
		
		if(type == ShareTypes.shareNewRecord){
			SetupButton();
		}
		
	}
	
	/// <summary>
	/// Consumes the lockers, grants the reward for the type, and saves once at the end. For
	/// shareNewRecord the bonus equals the current score, so a score of 1200 adds 1200 Cash.
	/// </summary>
	private void ConsumeSuccess()
	{	
		if(locker_DAY != null)
			locker_DAY.Consume();
		
		if(locker_LIFE != null)
			locker_LIFE.Consume();
		
		icon.SetStatus(FaceBookIconBehaviourType.HIDE);
		
		switch(type)
		{
			case ShareTypes.shareApplication:
				GameSettings.Cash += 250;
				SingletonBehaviour<EventTrackManager>.instance.TellYourFriends();
				break;
			case ShareTypes.shareNewScore:
				SingletonBehaviour<EventTrackManager>.instance.FbShareScore();
				break;
			case ShareTypes.shareNewRecord:
				GameSettings.Cash += GameSettings.score;
				SingletonBehaviour<EventTrackManager>.instance.FbShareScore();
				break;
			case ShareTypes.likeApplicationFanpage:
				GameSettings.fo_fanpage_liked = 1;
				GameSettings.Cash += 250;
				SingletonBehaviour<EventTrackManager>.instance.BecomeAFan();
				break;
			case ShareTypes.likeAKFanpage:
				GameSettings.ak_fanpage_liked = 1;
				GameSettings.Cash += 250;
				break;
		}
		GameSettings.Save();
	}
	
	private void OnDisabled()
	{	
		icon.SetStatus(FaceBookIconBehaviourType.HIDE);
		OnOff(OnDisabledStuff,false);
		OnOff(BeforeClickStuff,false);
		OnOff(OnLoadingStuff,false);
		OnOff(OnFaildStuff,false);
		OnOff(OnProcessingFinishedStuff,false);
		GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// SetupButton is the only state that enables the BoxCollider; every other state disables it.
	/// </summary>
	private void SetupButton()
	{	
		icon.SetStatus(FaceBookIconBehaviourType.FACEBOOK_ICON);
		OnOff(BeforeClickStuff,true);
		OnOff(OnLoadingStuff,false);
		OnOff(OnFaildStuff,false);
		OnOff(OnProcessingFinishedStuff,false);
		GetComponent<BoxCollider>().enabled = true;
	}
	
	private void OnLoading()
	{	
		icon.SetStatus(FaceBookIconBehaviourType.LOADING);
		OnOff(BeforeClickStuff,false);
		OnOff(OnLoadingStuff,true);
		OnOff(OnFaildStuff,false);
		OnOff(OnProcessingFinishedStuff,false);
		GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// Leaves the GameObject groups untouched, so the loading objects switched on by OnTouch stay
	/// active next to the crash icon.
	/// </summary>
	private void OnFaild()
	{	
		icon.SetStatus(FaceBookIconBehaviourType.CRASH);
		GetComponent<BoxCollider>().enabled = false;
	}
	
	private void OnProcessingFinished(bool success)
	{
		processing = false;
		
		if(!success)
		{
			OnFaild();
			return;
		}
		
		icon.SetStatus(FaceBookIconBehaviourType.HIDE);
		ConsumeSuccess();
		GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// processing is set before the request starts, so disabling and re-enabling the object during
	/// the request restores the loading state. Assignment hands OnProcessingFinished to the
	/// controller as the completion callback.
	/// </summary>
	public override void OnTouch ()
	{
		base.OnTouch ();
		
		processing = true;
		OnLoading();
		Assignment();
	}

	void Assignment(){
		
		switch(type)
		{
		
			case ShareTypes.shareApplication:
				SingletonBehaviour<FacebookController>.instance.ShareApplication(OnProcessingFinished);
			
				break;
			
			case ShareTypes.shareNewScore:
                SingletonBehaviour<FacebookController>.instance.ShareNewScore(OnProcessingFinished);
				break;
			
			case ShareTypes.shareNewRecord:
                SingletonBehaviour<FacebookController>.instance.ShareNewRecordScore(OnProcessingFinished);
				break;
			
			case ShareTypes.likeApplicationFanpage:
                SingletonBehaviour<FacebookController>.instance.LikeApplication(OnProcessingFinished);
				break;
			
			case ShareTypes.likeAKFanpage:
                SingletonBehaviour<FacebookController>.instance.LikeAfterKind(OnProcessingFinished);
				break;
			
			case ShareTypes.postSceenshot:
                SingletonBehaviour<FacebookController>.instance.CompleteShareImage(OnProcessingFinished);
				break;
		}
	}
	
	public enum ShareTypes{
		
		 shareNewScore 			   , 
		 shareApplication 			   ,
		 shareNewRecord				   ,
		 likeApplicationFanpage 	   ,
		 likeAKFanpage 				   ,
		 postSceenshot
	}
	
}

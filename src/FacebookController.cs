using UnityEngine;
using Facebook;
using System;

/// <summary>
/// Facebook controller.
/// </summary>
public class FacebookController : SingletonBehaviour<FacebookController>
{
	
	public bool showDebug = false;
	
	private bool isInit;
	
	public Texture2D screenShot;
	
	public Texture2D rockyPicture;
	
	
	/// <summary>
	/// These hold one request in flight. Each share method overwrites both, so a new call replaces
	/// an earlier pending callback. ActionToFinish is the share method to run again once login
	/// succeeds.
	/// </summary>
	private Action<bool> PendingCallback;
	private Action<Action<bool>> ActionToFinish;
	
	private bool takingScreenshot;
	
	/// <summary>
	/// A value to connect to the facebook api service and determine which app connect to
	/// </summary>
	private static readonly String FBAppId = "YOUR_FACEBOOK_APP_ID";
	
	/// <summary>
	/// It's required to initialize the Facebook SDK before any attempt to call the facebook api service
	/// </summary>
	void Awake()
	{
		// Init must come before any other FB call.
		FB.Init (OnInitComplete, OnUnityHide);
	}

	/// <summary>
	/// Response when the SDK is initialized
	/// </summary>
	void OnInitComplete()
	{
		if(showDebug)
			Debug.Log ("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		
		isInit = true;
		
	}
	
	//called after login
	void LoginCallback(FBResult result)
	{
		//if there been an error on the login
		if (!(string.IsNullOrEmpty (result.Error)))
		{
			// On error or cancel the caller gets false once. The callback is then cleared so a
			// later response cannot invoke it again.
			if(PendingCallback != null)
			{
				PendingCallback(false);
				PendingCallback = null;
			}
			if(showDebug)
				Debug.Log ("Facebook Error Response:" + result.Error);
			return;
		}
		
		//if the user closes the window
		if (!FB.IsLoggedIn)
		{
			if(PendingCallback != null)
			{
				PendingCallback(false);
				PendingCallback = null;
			}
			if(showDebug)
				Debug.Log ("Facebook: Login cancelled by Player");
		}
		else//if the user is already logged
		{
			if(ActionToFinish != null)
			{
				// The share is rerun with the same callback. FB.IsLoggedIn is now true, so it goes
				// straight to the API call.
				ActionToFinish(PendingCallback);
				ActionToFinish = null;
			}

			if(showDebug)
				Debug.Log("Facebook: Login was successful!");
		}
	}


	void OnUnityHide(bool isGameShow){}
	
	/// <summary>
	/// Default callback for faceboook api service
	/// </summary>
	/// <param name='result'>
	/// Indicates the result of the response
	/// </param>
	void FacebookDefaultHandler(FBResult result)
	{
		if(!(string.IsNullOrEmpty(result.Error)))
		{
			if(showDebug)
				Debug.Log("Facebook: callback error => " + result.Error);
			
			//if there is a pending callback
			if(PendingCallback != null)
			{
				PendingCallback(false);
			}
			
		} 
		else
		{
			if(showDebug)
				Debug.Log ("Facebook: Share succeeded" + result.Text);
			
			//if there is a pending callback
			if(PendingCallback != null)
			{
				PendingCallback(true);
			}
		}
		
		// The callback is cleared after every response, so it fires at most once per request.
		PendingCallback =  null;
	}
	
	/// <summary>
	/// Determines whether this instance is login
	/// </summary>
	public bool loggedIn
	{
		get
		{
			return FB.IsLoggedIn;
		}
	}
	
	/// <summary>
	/// Shares the new score with friends
	/// </summary>
	public void ShareNewScore(Action<bool> OnShareNewScoreResult)
	{
		//to say when the task is completed
		PendingCallback = OnShareNewScoreResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			// Not logged in: log in first, and LoginCallback reruns this method on success.
			ActionToFinish = ShareNewScore;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			if(showDebug)
				Debug.Log("Facebook: sharing new score");
			
			// EncodeToPNG needs a readable texture.
			byte[] bytes = rockyPicture.EncodeToPNG();
			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", bytes, "Rocky.png");
			
			//share the picture and a message
			wwwForm.AddField("message", "Fast Outlaw!\nTry to beat me! " + GameSettings.KMstring + "\nMy record is: " + (Mathf.Round(GameSettings.convert * GameSettings.speedRecord + 0.5f)) + " " + GameSettings.KMstring);
			FB.API("me/photos", Facebook.HttpMethod.POST, FacebookDefaultHandler, wwwForm);
		}
	}
	
	/// <summary>
	/// Shares a new score when the player beats the best one ever
	/// </summary>
	public void ShareNewRecordScore(Action<bool> OnShareNewRecordScoreResult)
	{
		//to say when the task is completed
		PendingCallback = OnShareNewRecordScoreResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			ActionToFinish = ShareNewRecordScore;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			if(showDebug)
				Debug.Log ("Facebook: sharing new record score");
			
			byte[] bytes = rockyPicture.EncodeToPNG();
			var wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", bytes, "Rocky.png");
			
			if (GameSettings.IsKM) 
			{
				//share the picture and a message
				wwwForm.AddField("message", "Fast Outlaw!\nTry to beat my new record! \nMy record is: " + (Mathf.Round(GameSettings.convert * GameSettings.speedRecord + 0.5f)) + " " + GameSettings.KMstring);
			}
			else
			{
				//share the picture and a message
				wwwForm.AddField("message", "Fast Outlaw!\nTry to beat my new rocord! \nMy record is: " + (Mathf.Round((GameSettings.convert * GameSettings.speedRecord * GameSettings.KMtoMIL + 0.5f))) + " " + GameSettings.MILstring);
			}
			
			FB.API("me/photos", Facebook.HttpMethod.POST, FacebookDefaultHandler, wwwForm);
		}
	}
	
	/// <summary>
	/// Shares the application with friends /invites friends to play the game
	/// </summary>
	public void ShareApplication(Action<bool> OnShareResult)
	{
		//to say when the task is completed
		PendingCallback = OnShareResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			ActionToFinish = ShareApplication;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			if(showDebug)
				Debug.Log ("Facebook: sharing application");
			
			// This only reads "me". The caller is told true whenever the response has no error.
			FB.API("me", Facebook.HttpMethod.GET, FacebookDefaultHandler);
		}
	}
	
	/// <summary>
	/// Likes the applicacion/game on facebook. Due to non standarized data on the facebook Graph, this call
	/// fails with simple ObjetcId because it must be especific
	/// </summary>
	public void LikeApplication(Action<bool> OnLikeResult)
	{
		//to say when the task is completed
		PendingCallback = OnLikeResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			ActionToFinish = LikeApplication;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			if(showDebug)
				Debug.Log ("Facebook: like application");
			
			FB.API("/409002042541579_505530802888702/likes", Facebook.HttpMethod.POST, FacebookDefaultHandler);
		}
	}
	
	public void LikeAfterKind(Action<bool> OnLikeAfterKindResult)
	{
		//to say when the task is completed
		PendingCallback = OnLikeAfterKindResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			ActionToFinish = LikeAfterKind;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			if(showDebug)
				Debug.Log ("Facebook: like after kind");
			
			FB.API("/89525279570_10152020493309571/likes", Facebook.HttpMethod.POST, FacebookDefaultHandler);
		}
	}
	
	/// <summary>
	/// Shares a facebook custom story -> A Screenshot of the components assembled
	/// </summary>
	public void CompleteShareImage(Action<bool> OnCompleteShareImageResult)
	{
		//to say when the task is completed
		PendingCallback = OnCompleteShareImageResult;
		
		//login
		if(!FB.IsLoggedIn)
		{
			ActionToFinish = CompleteShareImage;
			FB.Login("email,publish_actions", LoginCallback);
		} 
		else
		{
			
			// No upload happens while takingScreenshot is set. When it is clear, screenShot must
			// hold a readable texture.
			if(!takingScreenshot)
			{
				byte[] bytes = screenShot.EncodeToPNG();
				var wwwForm = new WWWForm();
				wwwForm.AddBinaryData("image", bytes, "VelbeBex.png");
				wwwForm.AddField("message", "Awesome run! \n\n https://www.facebook.com/VelbeBex");
				FB.API("me/photos", Facebook.HttpMethod.POST, FacebookDefaultHandler, wwwForm);
			}
			
		}
	}
	
	void OnEnable()
	{}
	
	void OnDisable()
	{}
	
}

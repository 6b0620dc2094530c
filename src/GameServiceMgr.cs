/*
 * Manages Google Play Games sign-in. Awake loads a saved opt-out flag, subscribes to the sign-in
 * events and initializes the service. AuthenticateOnStart signs in quietly at startup unless the
 * player opted out or is already signed in, while Authenticate is the path started by a tap. A
 * failed attempt saves the opt-out so later startups skip sign-in, and a success after a tap
 * clears it. The public authenticating flag lets buttons avoid starting a second attempt.
 */
using UnityEngine;

/// <summary>
/// Game service MGR.
/// </summary>
public class GameServiceMgr : SingletonBehaviour<GameServiceMgr>
{
    public bool loggedIn = false;
    public bool authenticating = false;
    
    private static readonly string clientId = "YOUR_GPG_CLIENT_ID";
    
    private bool _dontAuthenticateOnStart;
    private bool userTriedToAuthenticate;

    /// <summary>
    /// The setter also writes 1 or 0 to PlayerPrefs so the choice survives a restart. The getter
    /// reads only the cached field.
    /// </summary>
    private bool dontAuthenticateOnStart {
		get {
			return _dontAuthenticateOnStart;
		}
		
		set {
			_dontAuthenticateOnStart = value;
			PlayerPrefs.SetInt("GPGDontAuthenticate", value == true ? 1 : 0);
		}
	}
    
    void Awake () 
    {
    	// A missing key reads as 0, so on first run the quiet sign-in is allowed. Any nonzero
    	// value counts as opted out.
    	_dontAuthenticateOnStart = PlayerPrefs.GetInt("GPGDontAuthenticate", 0) == 0 ? false : true;
		
		//events
		GPGManager.authenticationFailedEvent += OnAuthenticationFailedEvent;
		GPGManager.authenticationSucceededEvent += OnAuthenticationSucceededEvent;
		GPGManager.userSignedOutEvent += OnUserSignedOut;
		
		//Initializes the controller
		PlayGameServices.init( clientId, true, true, true);
    }
    
	/// <summary>
	/// Authenticates without prompting the Sign In / Authentication GUI with the user.
	/// </summary>
	public void AuthenticateOnStart()
	{
		if(!dontAuthenticateOnStart && !PlayGameServices.isSignedIn())
		{
			authenticating = true;
			PlayGameServices.authenticate();
			PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.Top, 10);
		}
	}
	
	/// <summary>
	/// Authenticates the user when he taps from an interface. Remembers the user's choice not to Sign In on the next boot.
	/// </summary>
	public void Authenticate()
	{
		userTriedToAuthenticate = true;
		authenticating = true;
		PlayGameServices.authenticate();
		PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.Top, 10);
	}
	

	private void OnAuthenticationFailedEvent( string error )
	{
		if(SingletonBehaviour<DebugManager>.instance.gpgDebug)
		{
			Debug.Log("GPG Authentication Failed: " + error);
		}
		
		authenticating = false;
		
		// Every failure, including a quiet one at startup, turns off later startup sign-in.
		dontAuthenticateOnStart = true;
	}

	private void OnAuthenticationSucceededEvent( string userId  )
	{
		if(SingletonBehaviour<DebugManager>.instance.gpgDebug)
		{
			Debug.Log("GPG Authentication succeeded");
		}
		
		loggedIn = true;
		authenticating = false;
		
		// Only a success that follows Authenticate clears the opt-out.
		if (userTriedToAuthenticate == true) 
		{
			dontAuthenticateOnStart = false;
			userTriedToAuthenticate = false;
		}
		
	}

	private void OnUserSignedOut()
	{
		if(SingletonBehaviour<DebugManager>.instance.gpgDebug)
		{
			Debug.Log("GPG user signed out");
		}
		
		// The authenticating flag is left unchanged here.
		loggedIn = false;
	}
}

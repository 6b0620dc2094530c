using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flurry controller.
/// </summary>
public class FlurryController : SingletonBehaviour<FlurryController> {
	
	/// <summary>
	/// Static guard: only the first instance starts the session and counts it, so a session is
	/// counted once per process. Later instances return at once.
	/// </summary>
	static bool objectCreated = false;
	
	public static bool isFlurryReady = false;
	
	[HideInInspector]
	public bool firstGame;
	
	public static string lastAction = string.Empty;

	/// <summary>
	/// Gets the game version.
	/// </summary>
	/// <value>
	/// The game version.
	/// </value>
	public string gameVersion
	{
		get
		{
			return PluginsConfiguration.applicationVersion;
		}
	}

	private static bool firstGameEver {
		get {
			// This is true only while the stored flag is unset and no games have been recorded.
			return PlayerPrefs.GetInt( "firstGameChecked", 0) == 0 && GameSettings.totalGames == 0 ? true : false;
		}
		
		set {
			PlayerPrefs.SetInt("firstGameChecked", value == true ? 1 : 0);
		}
	}

	private static int gameSessions {
		get {
			return PlayerPrefs.GetInt( "gameSessions", 0);
		}
		set {
			PlayerPrefs.SetInt("gameSessions", value);
		}
	}

	void Awake()
	{
		if(!objectCreated)
			objectCreated = true;
		else
			return;
		
		// Saved through PlayerPrefs, so the count grows across launches.
		gameSessions++;

		if(firstGameEver)
		{
			firstGame = true;
			firstGameEver = false;
		}
		else
		{
			firstGame = false;
		}
		
		FlurryAndroid.onStartSession(PluginsConfiguration.flurryAppIDAndroid, false, true);
		
		// Set only after the session starts. Every logging method checks it, so events raised
		// before this Awake are dropped.
		isFlurryReady = true;
		
	}
	
	#region SPECIAL_METHODS
	
	/// <summary>
	/// Events the purchase screen shown.
	/// </summary>
	/// <param name='timesShown'>
	/// Times shown.
	/// </param>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	/// <param name='price'>
	/// Price.
	/// </param>
	/// <param name='currency'>
	/// Currency.
	/// </param>
	public static void IAPScreenShown(int timesShown, string productId, string price, string currency)
	{
		if(isFlurryReady)
		{
			string eventName = "iap_screen_shown";
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			// Dictionary.Add throws on a repeated key, so each parameter name may appear only
			// once.
			parameters.Add("iap_screen_shown_count", timesShown.ToString());
			parameters.Add("level_number", Application.loadedLevel.ToString());
			// Formatted as minutes:seconds. For example, 125 s gives 125/60 ≈ 2.08, shown as "02",
			// and 125%60 = 5, shown as "05", so "02:05".
			parameters.Add("app_runtime", ((int)(Time.realtimeSinceStartup / 60)).ToString("00") + ":" + ((int)(Time.realtimeSinceStartup % 60)).ToString("00"));
			parameters.Add("app_version", SingletonBehaviour<FlurryController>.instance.gameVersion);
			parameters.Add("cash", GameSettings.Cash.ToString());
			parameters.Add("product_id",  productId);
			parameters.Add("price",  price.ToString());
			parameters.Add("currency",  currency);
			
			// The last argument makes this a timed event. IAPScreenShownEnd closes it by the same
			// name.
			FlurryAndroid.logEvent(eventName, parameters, true);
		}
	}
	
	/// <summary>
	/// Used to calculate IAP Screen Shown total time
	/// </summary>
	public static void IAPScreenShownEnd()
	{
		if(isFlurryReady)
		{
			// The name must match eventName in IAPScreenShown, or the timed event stays open.
			FlurryAndroid.endTimedEvent("iap_screen_shown");
		}
	}
	
	/// <summary>
	/// Events the purchase screen shown.
	/// </summary>
	/// <param name='timesShown'>
	/// Times shown.
	/// </param>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	/// <param name='price'>
	/// Price.
	/// </param>
	/// <param name='currency'>
	/// Currency.
	/// </param>
	public static void IAPScreenInitiated(int timesShown, string productId, string price, string currency)
	{
		if(isFlurryReady)
		{
			string eventName = "iap_initiated";

			Dictionary<string,string> parameters = new Dictionary<string, string>();

			parameters.Add("iap_screen_shown_count", timesShown.ToString());
			parameters.Add("app_runtime", ((int)(Time.realtimeSinceStartup / 60)).ToString("00") + ":" + ((int)(Time.realtimeSinceStartup % 60)).ToString("00"));
			parameters.Add("app_version", SingletonBehaviour<FlurryController>.instance.gameVersion);
			// Needs the FacebookController instance to exist when this is called.
			parameters.Add("fb_is_logged", SingletonBehaviour<FacebookController>.instance.loggedIn.ToString());
			parameters.Add("game_sessions", gameSessions.ToString());
			parameters.Add("lives", GameSettings.health.ToString());
			parameters.Add("cash", GameSettings.Cash.ToString());
			parameters.Add("product_id",  productId);
			parameters.Add("price",  price.ToString());
			parameters.Add("currency",  currency);

			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	
	/// <summary>
	/// Events the purchase screen shown.
	/// </summary>
	/// <param name='timesShown'>
	/// Times shown.
	/// </param>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	/// <param name='price'>
	/// Price.
	/// </param>
	/// <param name='currency'>
	/// Currency.
	/// </param>
	public static void IAPConfirmed(int timesShown, string productId, float price, string currency)
	{
		if(isFlurryReady)
		{
			string eventName = "iap_confirmed";
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			parameters.Add("iap_screen_shown_count", timesShown.ToString());
			parameters.Add("app_runtime", ((int)(Time.realtimeSinceStartup / 60)).ToString("00") + ":" + ((int)(Time.realtimeSinceStartup % 60)).ToString("00"));
			parameters.Add("app_version", SingletonBehaviour<FlurryController>.instance.gameVersion);
			parameters.Add("fb_is_logged", SingletonBehaviour<FacebookController>.instance.loggedIn.ToString());
			parameters.Add("game_sessions", gameSessions.ToString());
			parameters.Add("lives", GameSettings.health.ToString());
			parameters.Add("cash", GameSettings.Cash.ToString());
			parameters.Add("product_id",  productId);
			parameters.Add("price",  price.ToString());
			parameters.Add("currency",  currency);
			
			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	
	/// <summary>
	/// Events the purchase screen shown.
	/// </summary>
	/// <param name='timesShown'>
	/// Times shown.
	/// </param>
	/// <param name='productId'>
	/// Product identifier.
	/// </param>
	/// <param name='price'>
	/// Price.
	/// </param>
	/// <param name='currency'>
	/// Currency.
	/// </param>
	public static void IAPCancelled(int timesShown, string productId, float price, string currency)
	{
		if(isFlurryReady)
		{
			string eventName = "iap_cancelled";
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			parameters.Add("iap_screen_shown_count", timesShown.ToString());
			parameters.Add("app_runtime", ((int)(Time.realtimeSinceStartup / 60)).ToString("00") + ":" + ((int)(Time.realtimeSinceStartup % 60)).ToString("00"));
			parameters.Add("app_version", SingletonBehaviour<FlurryController>.instance.gameVersion);
			parameters.Add("fb_is_logged", SingletonBehaviour<FacebookController>.instance.loggedIn.ToString());
			parameters.Add("game_sessions", gameSessions.ToString());
			parameters.Add("lives", GameSettings.health.ToString());
			parameters.Add("cash", GameSettings.Cash.ToString());
			parameters.Add("product_id",  productId);
			parameters.Add("price",  price.ToString());
			parameters.Add("currency",  currency);
			
			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	/// <summary>
	/// Raises the level begins event.
	/// </summary>
	public static void LevelBegins(bool fromRestart)
	{
	}
	
	/// <summary>
	/// Raises the level ends event.
	/// </summary>
	public static void LevelEnds(float duration, float durationFirstTime, float score, float coinsEarned)
	{
		if(isFlurryReady)
		{
			
			string eventName = "level_ends";
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			parameters.Add("level_number", LevelsManager.currentEndlessLevelId.ToString());
			// Duration uses the same minutes:seconds format. durationFirstTime is sent as plain
			// seconds with two digits.
			parameters.Add("duration", ((int)(duration / 60)).ToString("00") + ":" + ((int)(duration % 60)).ToString("00"));
			parameters.Add("duration_first_time", durationFirstTime.ToString("00"));
			parameters.Add("score", score.ToString());
			parameters.Add("coins_earned", coinsEarned.ToString());
			
			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	/// <summary>
	/// Raises the level replayed event.
	/// </summary>
	public static void LevelReplayed(int replays)
	{
		if(isFlurryReady)
		{		
			string eventName = "level_replayed";
		
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			parameters.Add("level_number", Application.loadedLevel.ToString());
			parameters.Add("replays", replays.ToString());
			// These two values are always opposites, taken from firstGame, which is set once in
			// Awake.
			parameters.Add("new_user", SingletonBehaviour<FlurryController>.instance.firstGame.ToString());
			parameters.Add("returning_user", (!SingletonBehaviour<FlurryController>.instance.firstGame).ToString());

			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	/// <summary>
	/// Raises the exit event event.
	/// </summary>
	public static void OnExitEvent()
	{
		if(isFlurryReady)
		{
			string eventName = "game_quit";
			
			Dictionary<string,string> parameters = new Dictionary<string, string>();
			
			parameters.Add("game_sessions", gameSessions.ToString());
			parameters.Add("last_action", lastAction);
			
			FlurryAndroid.logEvent(eventName, parameters);
		}
	}
	
	/// <summary>
	/// Raises the ad creative served.
	/// </summary>
	public static void AdCreativeServed()
	{
		if(isFlurryReady)
		{
			FlurryAndroid.logEvent("ad_creative_served");
		}
	}
	
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	void OnApplicationQuit()
	{
		// lastAction is static and is sent empty if nothing ever set it.
		OnExitEvent();
	}
	#endregion
}

using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// AdColony controller.
/// </summary>
public class AdColonyController : SingletonBehaviour<AdColonyController>
{

	/// <summary>
	/// The OnHealth pack watched event.
	/// args: bool success; int amout
	/// </summary>
	public static Action<bool,int> OnHealthPackAdWatched = delegate{};
	private static Action<bool,int> hp;

	/// <summary>
	/// The OnFuel up watched event.
	/// args: bool success; int amount
	/// </summary>
	public static Action<bool,int> OnFuelUpAdWatched = delegate{};
	private static Action<bool,int> fu;

	/// <summary>
	/// The OnCash watched event.
	/// args: bool success; int amount
	/// </summary>
	public static Action<bool,int> OnCashAdWatched = delegate{};
	private static Action<bool,int> cash;

	/// <summary>
	/// The OnNitro watched event.
	/// args: bool success; int amount
	/// </summary>
	public static Action<bool,int> OnNitroAdWatched = delegate{};
	private static Action<bool,int> nitro;

	/// <summary>
	/// Each event starts as an empty delegate, so the dispatch in OnV4VCResult can invoke it with
	/// no subscriber attached and without a null check.
	/// </summary>
	public static Action<bool,int> OnShieldAdWatched = delegate{};
	private static Action<bool,int> shield;

	/// <summary>
	/// The on video not available event
	/// </summary>
	public static Action OnVideoNotAvailable = delegate{};
	private static Action voidAction;


	private List<string> loadedAds = new List<string> ();


	void Awake(){

		Debug.Log("ADCOLONY : CONFIGURED");

		// Handlers are attached before Configure so the callbacks that follow configuration
		// already have a listener.
		AdColony.OnV4VCResult += OnV4VCResult;
		AdColony.OnVideoFinished += OnVideoFinished;
		AdColony.OnAdAvailabilityChange += OnAvailabilityChange;

		// Every zone used later must be passed here, the "test" zone too, whose key is read only
		// when the debug flag is set.
		AdColony.Configure(
			PluginsConfiguration.applicationVersion, 
			PluginsConfiguration.adColonyAppID, 
			PluginsConfiguration.adColonyZones["healthPack"],
			PluginsConfiguration.adColonyZones["fuelUp"],
			PluginsConfiguration.adColonyZones["cash"],
			PluginsConfiguration.adColonyZones["nitro"],
			PluginsConfiguration.adColonyZones["shield"],
			PluginsConfiguration.adColonyZones["test"]);

	}

	/// <summary>
	/// Ads to give the player a Fuel Up
	/// </summary>
	public void FuelUpAd()
	{
		Ad("Fuel Up", PluginsConfiguration.adColonyZones["fuelUp"]);
	}


	/// <summary>
	/// Ads to give the user cash
	/// </summary>
	public void CashAd()
	{
		// The counter rises on every request, whether or not a video turns out to be available.
		GameSettings.watchedVideoForEarnCash++;
		Ad("Cash", PluginsConfiguration.adColonyZones["cash"]);
	}


	/// <summary>
	/// Ads to give the player a Health Pack
	/// </summary>
	public void HealthPackAd()
	{
		Ad("Health Pack", PluginsConfiguration.adColonyZones["healthPack"]);
	}


	/// <summary>
	/// Ads to give the player a Nitro Pack
	/// </summary>
	public void NitroPackAd()
	{
		Ad("Nitro Pack", PluginsConfiguration.adColonyZones["nitro"]);
	}

	public void ShieldItemAd()
	{
		Ad("Shield Item", PluginsConfiguration.adColonyZones["shield"]);
	}

	/// <summary>
	/// Ads to give the player a Fuel Up
	/// </summary>
	public bool FuelUpAd_bool()
	{
		return AdBool("Fuel Up", PluginsConfiguration.adColonyZones["fuelUp"]);
	}
	
	
	/// <summary>
	/// Ads to give the user cash
	/// </summary>
	public bool CashAd_bool()
	{
		GameSettings.watchedVideoForEarnCash++;
		return AdBool("Cash", PluginsConfiguration.adColonyZones["cash"]);
	}
	
	
	/// <summary>
	/// Ads to give the player a Health Pack
	/// </summary>
	public bool HealthPackAd_bool()
	{
		return AdBool("Health Pack", PluginsConfiguration.adColonyZones["healthPack"]);
	}
	
	
	/// <summary>
	/// Ads to give the player a Nitro Pack
	/// </summary>
	public bool NitroPackAd_bool()
	{
		return AdBool("Nitro Pack", PluginsConfiguration.adColonyZones["nitro"]);
	}
	
	public bool ShieldItemAd_bool()
	{
		return AdBool("Shield Item", PluginsConfiguration.adColonyZones["shield"]);
	}

	/// <summary>
	/// Returns true only when a video was requested. Unlike Ad, it does not raise
	/// OnVideoNotAvailable, so the caller must handle false. Any reward arrives later through
	/// OnV4VCResult.
	/// </summary>
	public bool AdBool(string zoneName, string key)
	{
		// With the debug flag set, every request goes to the "test" zone, and its reward dispatch
		// fires all five reward events.
		if(SingletonBehaviour<DebugManager>.instance.adColony_debugZone)
		{
			key = PluginsConfiguration.adColonyZones["test"];
		}

		if(AdColony.IsV4VCAvailable(key))
		{
			AdColony.ShowV4VC(false, key);
			return true;
		} else {
			Debug.Log("AdColony: Ad for " + zoneName + " Zone not available");

			return false;
		}
	}


	/// <summary>
	/// Controls an ad in specific.
	/// </summary>
	/// <param name='key'>
	/// A Text Id created by each of the Ads
	/// </param>
	public void Ad(string zoneName, string key)
	{
		// zoneName is used only in the log. The reward is routed by the name that comes back with
		// the result, not by this key.
		if(SingletonBehaviour<DebugManager>.instance.adColony_debugZone)
		{
			key = PluginsConfiguration.adColonyZones["test"];
		}

		if(AdColony.IsV4VCAvailable(key))
		{
			AdColony.ShowV4VC(false, key);
		} else {
			// Only this method raises OnVideoNotAvailable. AdBool reports the same case through
			// its return value instead.
			OnVideoNotAvailable();
			Debug.Log("AdColony: Ad for " + zoneName + " Zone not available");

		}


	}

	/// <summary>
	/// Raises the availability change event.
	/// </summary>
	/// <param name='available'>
	/// AD's availability
	/// </param>
	/// <param name='zoneID'>
	/// AD's zoneID
	/// </param>
	void OnAvailabilityChange(bool available, string zoneId)
	{
		if (available)
		{
			loadedAds.Add (zoneId);
		}
	}

	
	/// <summary>
	/// Raises the V4VC result event.
	/// </summary>
	/// <param name='success'>
	/// If the Video was played Successfuly and the item can be awarded
	/// </param>
	/// <param name='name'>
	/// -The name of the currency
	/// </param>
	/// <param name='amount'>
	/// -The amount awarded
	/// </param> 
	void OnV4VCResult(bool success, string name, int amount)
	{
		Debug.Log ("OnV4VCResult" +  success.ToString() + name + amount.ToString());
		SingletonBehaviour<EventTrackManager>.instance.OnVideo(success);
		
		// These names must match the reward name sent back for each zone exactly. Anything else is
		// only logged and grants nothing.
		if(name == "Nitro Pack")
		{
			OnNitroAdWatched(success,amount);
		}
		else if(name == "Cash")
		{
			OnCashAdWatched(success,amount);
		}
		else if(name == "Health Pack")
		{
			OnHealthPackAdWatched(success,amount);
		}
		else if(name == "Fuel Up")
		{
			OnFuelUpAdWatched(success,amount);
		}
		else if(name == "Shield Item")
		{
			OnShieldAdWatched(success,amount);
		}
		else if(name == "Test Zone")
		{
			OnShieldAdWatched(success,amount);
			OnFuelUpAdWatched(success,amount);
			OnHealthPackAdWatched(success,amount);
			OnCashAdWatched(success,amount);
			OnNitroAdWatched(success,amount);
		}
		else
		{
			Debug.Log("AdColony watched: WUT?!?");
		}
		
	}
	
	/// <summary>
	/// Raises the video finished event.
	/// </summary>
	/// <param name='adWasShown'>
	/// If an ad was shown, whether it is successful or an error was found
	/// </param>
	void OnVideoFinished(bool adWasShown)
	{
	}

}

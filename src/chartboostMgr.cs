/*
 * Starts the Chartboost Android SDK with fixed app credentials in Awake and pre-caches its
 * more-apps page.
 */
using UnityEngine;

public class chartboostMgr : MonoBehaviour
{
	static readonly string chartBoostAppIdAnd = "YOUR_CHARTBOOST_APP_ID";
	static readonly string chartBoostAppSigAnd = "YOUR_CHARTBOOST_APP_SIGNATURE";

	void Awake()
	{	
		ChartboostAndroid.init( chartBoostAppIdAnd, chartBoostAppSigAnd, true );
		ChartboostAndroid.cacheMoreApps();
	}

	void Start()
	{			
	}
}

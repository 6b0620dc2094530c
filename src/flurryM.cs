using UnityEngine;

public class flurryM : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, true);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Display and fetch must use the same space name.
	/// </summary>
	public static void FlurryAd()
	{
		FlurryAndroid.displayAd("AdFlurry",FlurryAdPlacement.FLURRY_AD_BANNER_BOTTOM,1000);
		FlurryAndroid.fetchAdsForSpace("AdFlurry", FlurryAdPlacement.FLURRY_AD_BANNER_BOTTOM);
	}
	
}

/*
 * Shows a RevMob fullscreen ad on a random half of chances, only while the static adsdis flag is
 * still false, and after the player closes an ad spawns a copy of retry that is removed again when
 * a new ad is received.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//plugin odpowiadajacy za wyswietlanie reklam 
public class revM : MonoBehaviour{
	public GameObject cube;
	private int adChoice;
	public static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string>() {
		{ "IOS", "YOUR_REVMOB_IOS_APP_ID" },
		{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" }
	};
	private RevMob revmob;
	public Component retry;
	private GameObject retryShown;
	public static bool adsdis = false;

	void Awake () {
		// Random.Range with integers excludes the upper bound, so adChoice is 1 or 2 with equal
		// odds.
		adChoice = UnityEngine.Random.Range(1,3);			//wybiera reklamy losowo
	}
	void Start(){
		Debug.Log("Wylosowano nr   "+adChoice);
		if(adChoice==1 && !adsdis){
			revmob=RevMob.Start(REVMOB_APP_IDS, gameObject.ToString());
			revmob.ShowFullscreen();				//pokazuje odpowiednia reklame po stworzeniu obiektu
		}
		// adsdis is static and set even when no ad was shown, so later instances skip starting
		// RevMob.
		adsdis =true;
	}
		
	public void AdDidReceive(string cube)
	{
		if(retryShown != null) GameObject.Destroy(retryShown);								//jesli reklama się nie zaladowala gracz dostanie przycisk zajrzyj do sklepu
		Debug.Log("Ad did receive.");
	}
	public void AdDidFail(string cube)
	{
		Debug.Log("Ad did fail.");
	}
	public void AdDisplayed(string cube)
	{
		Debug.Log("Ad displayed.");
	}
	public void UserClickedInTheAd(string cube)
	{
		Debug.Log("Ad clicked.");
	}
	public void InstallDidReceive(string cube)
	{
	}
	public void InstallDidFail(string cube)
	{	
	}
	public void UserClosedTheAd(string cube)
	{
		retryShown = ((Component)Instantiate(retry)).gameObject;
	}	
}

/*
 * Rating submit button that other buttons reach through the static Instance. RecordRatings sets
 * starsGiven, repaints the stars and, on five, calls OnTouch directly. OnTouch either loads the
 * main menu for the hide variant, or marks the game as rated, opens the store page for four or
 * more stars or the feedback page otherwise, and names the event before calling the base handler.
 */
using UnityEngine;

public class submitRatings : MenuButtonSWRVE 
{
	public bool isHideBtn = false;
	public GameObject[] starsTextures;
	public Texture2D blackStarTexture;
	public Texture2D yellowStarTexture;
	[HideInInspector]
	public int starsGiven;

	/// <summary>
	/// Overwritten in every Awake, so the most recently awakened instance is the one RecordRatings
	/// talks to.
	/// </summary>
	public static submitRatings Instance;
	string urlForGame =string.Empty;
	
	void Awake ()
	{
		Instance = this;
		// Sets the rated flag to 0 when none is stored yet.
		if (!PlayerPrefs.HasKey ("isRatedGame")) PlayerPrefs.SetInt ("isRatedGame", 0);
	}

	public override void OnTouch ()
	{
		urlForGame = "https://play.google.com/store/apps/details?id=com.tormezo.car";
		if (isHideBtn) {
			// Returns before base.OnTouch, so the hide variant sets no event name and leaves the
			// rated flag as it is.
			Application.LoadLevel (LevelsManager.MainMenuName);
			return;
		} else if (starsGiven >= 4) {
			PlayerPrefs.SetInt ("isRatedGame", 1);
			Application.OpenURL (urlForGame);
			SWRVE_NamedEvent = "SubmittedFeedBack";

		} else {
			PlayerPrefs.SetInt ("isRatedGame", 1);
			Application.OpenURL ("https://telleria.example/feedback/velbebex/");
			SWRVE_NamedEvent = "Rated3StarsOrLess";
		}

		base.OnTouch ();
	}

	/// <summary>
	/// Paints the first starsGiven stars yellow and the rest black; with 3 of 5 textures, indices 0
	/// to 2 turn yellow and 3 to 4 black. starsGiven must not exceed the texture count.
	/// </summary>
	public void assignStarTextures ()
	{
		for (int i = 0; i < starsGiven; i++) {
			starsTextures [i].GetComponent<Renderer>().material.mainTexture = yellowStarTexture;
		}
		
		if (starsGiven < 5) {
			for (int i = starsGiven; i < starsTextures.Length; i++) {
				starsTextures [i].GetComponent<Renderer>().material.mainTexture = blackStarTexture;
			}
		}
	}
}

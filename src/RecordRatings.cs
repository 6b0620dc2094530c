/*
 * Stores the tapped star count on the rating singleton, submits at once on five stars, then
 * repaints the stars.
 */
using UnityEngine;

public class RecordRatings : MenuButton 
{
	public int StarsGiven;
	public override void OnTouch ()
	{
		Debug.Log (" Stars are given ==> " + StarsGiven);
		submitRatings.Instance.starsGiven = StarsGiven;
		if (StarsGiven == 5)
			submitRatings.Instance.OnTouch ();
		submitRatings.Instance.assignStarTextures ();
	}
}

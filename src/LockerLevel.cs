/*
 * Lock overlays that react to the static lockers event raised by LevelChooser. Each overlay is
 * shown only when its unlocked flag equals the flag passed in, which is true for open levels. The
 * locked variant then fills in the unlock price and the stars needed for the current level.
 */
using UnityEngine;
using System;

public class LockerLevel : MonoBehaviour {

    public static Action< int, bool > lockers;


    public TextMesh unlockForText;
    public StarsInMenu starsToUnlockNeeded;
	public bool unlocked;

	void Awake(){
		lockers += OnUpdate;
	}
	
	void OnUpdate( int id, bool locked )
	{
        // The id argument is ignored; an overlay with unlocked set appears when true is passed,
        // i.e. when the level is open.
        if ( unlocked == locked ){
            gameObject.SetActive( true );
            SetUp();
        } else {
			gameObject.SetActive( false );
		}
	}
	
	void SetUp ()
    {

		if( unlockForText && starsToUnlockNeeded && !unlocked)
        {
			// Uses the current level's id, which LevelChooser stores before raising the event.
			switch(LevelsManager.currentLevel.id){
			case 0:
				unlockForText.text = " 10000";
				starsToUnlockNeeded.TurnOn(0);
				break;
			case 1:
				unlockForText.text = " 50000";
				starsToUnlockNeeded.TurnOn(3);
				break;
			case 2:
				unlockForText.text = "100000";
				starsToUnlockNeeded.TurnOn(5);
				break;	
			default:
				break;
			}
		}
	}
	
	void OnDestroy(){
		lockers -= OnUpdate;
	}
}

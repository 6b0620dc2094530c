/*
 * Menu button that selects an endless level and highlights the chosen one. A touch calls the
 * static LevelChoose. LevelChoose switches to endless mode, stores the id, tells every lock
 * overlay whether the level is open, then raises the shared listener so each button shows or hides
 * its frame. Buttons subscribe in Awake and unsubscribe on destroy, and on Start each one
 * reapplies the stored id.
 */
using UnityEngine;
using System;

public class LevelChooser : MenuButton {

	public int id;

	public bool negativ = false;

	public static Action<int> levelChooserListener;

	public GameObject frame;

    
	public bool locked { get { return false; } }

	void OnEvent(int id)
	{
		if(this.id == id){
			// With negativ set the logic inverts: the frame is hidden on the chosen button and
			// shown on all others.
			frame.SetActive( !negativ );
		} else {
			frame.SetActive( negativ );
		}
	}

	void Awake(){
		levelChooserListener += OnEvent;
	}
	void Start(){
		LevelChoose( LevelsManager.currentEndlessLevelId );
	}

	void OnDestroy(){
		levelChooserListener -= OnEvent;
	}

	public override void OnTouch ()
	{
		LevelChoose( id );
	}

	public static void LevelChoose( int id )
	{
		LevelsManager.CurrentMode = LevelMode.Endless;

		if (id == 0) {
			LockerLevel.lockers.Invoke( id, true );
			LevelsManager.currentEndlessLevelId = id;
		} else {
			bool test_record_star = false;

			int bestStars = GameSettings.Stars_BestScore;

			// levels open if the player got the star record in a past version
			switch( id ){
			case 1 :
				test_record_star = bestStars > 2;
				break;
			case 2 :
				test_record_star = bestStars > 4;
				break;
			}

			// Either the old star record or the saved access flag opens the level. For example, 3
			// best stars opens id 1 (3 > 2) but not id 2, which needs more than 4. Both branches
			// store the id; only the lock state passed on differs.
			if (!test_record_star && !LevelsManager.Levels_Endless[ id ].GetLevel_accesible()) {
				LevelsManager.currentEndlessLevelId = id;
				LockerLevel.lockers.Invoke( id, false );
			} else {
				LevelsManager.currentEndlessLevelId = id;
				LockerLevel.lockers.Invoke( id, true );
			}
		}

		// Invoked without a null check, so at least one button must be subscribed when this runs.
		levelChooserListener.Invoke( id);
	}
}

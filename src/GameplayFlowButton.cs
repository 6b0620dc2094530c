/*
 * Menu button whose touch action depends on type: it resumes play, toggles pause, saves and leaves
 * the level, pays a bill, or restarts the level. Leaving goes through GuiManager.ShowRateMe while
 * the game is not yet rated, and otherwise loads the main menu directly. OnEnable shows
 * DefaultGameObject and hides OnSuccesGameObject, and each touch swaps the two after its action.
 */
using System;
using UnityEngine;

public class GameplayFlowButton : MenuButtonSWRVE 
{
	public enum GameplayFlowButtonType
	{
		ContinueGameplay,
		Pause,
		Exit,
		Restart,
		PayBill,
		ExitHard,
		ContinueGameplay_OrBack,
        ExitMission
	}

	public GameObject previousMenu;
	public GameplayFlowButton.GameplayFlowButtonType type;

	void OnEnable()
	{
		switch (type)
		{
			case GameplayFlowButtonType.Exit:
		
			// Resets an Exit button's label, because a touch changes it to "Loading".
			GetComponent<TextMesh>().text = "Exit";
			break;

		

		}
        if (DefaultGameObject != null)
		{
            DefaultGameObject.SetActive(true);
		}
        if (OnSuccesGameObject != null)
		{
            OnSuccesGameObject.SetActive(false);
		}
	}



    public GameObject OnSuccesGameObject;
    public GameObject DefaultGameObject;

    public override void OnTouch ()
	{
		bool handled = false;
		// The base touch handling runs before the type's action.
		base.OnTouch();
		switch (type)
		{
		case GameplayFlowButtonType.ContinueGameplay:
			SingletonBehaviour<GuiManager>.instance.ContinueGameplay();
			handled = true;
			break;

		case GameplayFlowButtonType.Pause:
		
		
                TimeManager.Pause.Switch();
			
			
			handled = true;
			break;
		case GameplayFlowButtonType.Exit:
			GetComponent<TextMesh>().text = "Loading";
                TimeManager.Pause.TurnOff();
			
			
			SingletonBehaviour<PlayerManager>.instance.Save();



			// isRatedGame stays 0 until the game is rated, so the rate prompt route is used.
			if (PlayerPrefs.GetInt("isRatedGame", 0) == 0) {
				
				SingletonBehaviour<GuiManager>.instance.ShowRateMe();
			} else {
				
				Application.LoadLevel (LevelsManager.MainMenuName);
			}

                
			handled = true;
			break;
        case GameplayFlowButtonType.ExitMission:
                TimeManager.Pause.TurnOff();


                SingletonBehaviour<PlayerManager>.instance.Save();



                if (PlayerPrefs.GetInt("isRatedGame", 0) == 0)
                {

                    SingletonBehaviour<GuiManager>.instance.ShowRateMe();
                }
                else
                {

                    Application.LoadLevel(LevelsManager.MainMenuName);
                }


                handled = true;
                break;

		// The bill costs 10000 cash. With less, the player is sent to a need-more-cash screen,
		// chosen by whether this is the main menu or a level.
		case GameplayFlowButtonType.PayBill:
			
			
			if (GameSettings.Cash < 10000){

                    
				if(LevelsManager.IsInMainMenu){
					MainMenuControler.instance.SetBack ( (MainMenuControler.instance.Garage).id);
					MainMenuControler.instance.NeedMoreCash("pay_bill_clicked");

				}else{
					SingletonBehaviour<GuiManager>.instance.OpenWindow(SingletonBehaviour<GuiManager>.instance.needMoreGold, previousMenu);
				}
			
			}else{
                    
				GameSettings.Cash -= 10000;
				// Stores the payment time as the DateTime.ToBinary value written as a string.
				PlayerPrefs.SetString("BustedTimer", DateTime.Now.ToBinary().ToString());
                    // Inside a level, paying also unpauses and restarts the current level.
                    if(!LevelsManager.IsInMainMenu){
                        GuiManager.FastUnPause();
					LevelsManager.currentLevel.Run();
				}
				handled=true;
			}
			break;
		case GameplayFlowButtonType.Restart:
            
                    GuiManager.FastUnPause();
			LevelsManager.currentLevel.Run();
			handled = true;
			break;
		default:

			break;
		}

        // The swap runs whatever the outcome, so a PayBill touch with 5000 cash still hides
        // DefaultGameObject.
        if (DefaultGameObject != null)
        {
		DefaultGameObject.SetActive(false);
        }
        if (OnSuccesGameObject != null)
        {
            OnSuccesGameObject.SetActive(true);
        }
	}
}

/*
 * Singleton that switches the in-level windows and pauses around them. Awake collects the window
 * objects into AllWindows, and HideAll_AndShow shows at most one of them, toggles the HUD and
 * tutorial and records previousWindow for back buttons. The game-event methods, such as busted,
 * completed and out of gas, nitro, shield or mystery, freeze time and then open their window.
 * ContinueGameplay undoes this. Update jitters the HUD sideways by the summed shake values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Stuff;

public class GuiManager : SingletonBehaviour<GuiManager> {

    /// <summary>
    /// The window that back buttons return to; each HideAll_AndShow call sets it.
    /// </summary>
    [HideInInspector]
    public GameObject previousWindow;
    public GameObject OnHideHudObject;
    public GameObject pauseMenu;
    public GameObject saveMe;
    public GameObject rateMe;
    public GameObject hud;
    public GameObject Busted;
    public GameObject Completed;
    public GameObject earnVideoFailure;
    public GameObject firstMissionTatiana;
    public GameObject moreGold;
    public GameObject moreHealth;
    public GameObject nitro;
    public GameObject mystery;
    public GameObject shield;
    public GameObject needMoreGold;
    public GameObject firstTimeGas;
    public GameObject healtPackUp;
    public FillTankMenu GasFill;
    public Tutorial tutorial;
    public GameObject onHealthEarnedWindow;
    public TextMesh M_OutOfHP_D__tittle_text_mesh;
    public TextMesh M_CarIsSmashed_D__tittle_text_mesh;
    public TimeCount licznikRepairMe;
    public BustedTimer BustedTime;

    /// <summary>
    /// True only during a back navigation; while it is true, SetupBackButton leaves the button's
    /// target alone.
    /// </summary>
    public bool back_action=false;

    public GameObject currentPanel;

    /// <summary>
    /// The three shakes are summed into the HUD jitter amplitude; Update decays only damageShake.
    /// </summary>
    public float planeShake = 0;
    public float damageShake = 0;
    public float speedShake = 0;
    List<GameObject> AllWindows = new List<GameObject>();

    void Awake()
    {
        // Gathers every GameObject field by reflection and keeps the non-null ones tagged
        // "window". GasFill is a FillTankMenu, not a GameObject, so it is added by hand.
        List<GameObject> collected = ReflectionUtilities.CollectAllFields<GameObject, GuiManager>(this);
        foreach (GameObject go in collected)
        {
            if (go != null)
            {
                if (go.tag == "window")
                {
                    AllWindows.Add(go);
                }
            }
        }
        
        AllWindows.Add(GasFill.gameObject);
    }



    bool started;

    void Start()
    {
        started = true;

	// Starts with no window open and the HUD shown.
	HideAll_AndShow(null, HudBehavior.SHOW_HUD);

        tutorial.gameObject.SetActive(true);
        tutorial.InitTutorial();
        // The first-mission window opens only on the first career level and only until its event
        // is marked shown.
        if (LevelsManager.currentLevel == LevelsManager.Levels_Career[0] &&
               !LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown)
        {
            StartCoroutine(LaunchFirstMissionTatiana());
        }
    }
    void OnEnable()
    {
        // Re-enabling (not the first enable, which Start follows) reruns the full Start setup,
        // including the tutorial and the first mission check.
        if (started) Start();
    }
	public void Back(GameObject backMenu) { 

		if((backMenu == null)){
				SingletonBehaviour<GuiManager>.instance.ContinueGameplay();
		}else{
			// HideAll_AndShow sets back_action to true for a back navigation, and the next
			// statement clears it, so it is false after Back.
			HideAll_AndShow(backMenu,HudBehavior.HIDE_HUD, null,MenuBehavior.BACK);
			back_action = false;

		}
	}
    public void SetupBackButton(BackButton button)
    {
        if (!back_action)
        {
            button.backMenu = SingletonBehaviour<GuiManager>.instance.previousWindow;
        }
        
    }
	public void PauseMenu()
	{
		OpenWindow(pauseMenu);
	}

    public void FilureWindow()
    {
        OpenWindow(earnVideoFailure, currentPanel);
    }

    public void OpenWindow(GameObject exclude, GameObject _previousWindow=null)
    {
        HideAll_AndShow(exclude,HudBehavior.HIDE_HUD,_previousWindow);
    }

    public enum HudBehavior { SHOW_HUD, HIDE_HUD };
   public enum MenuBehavior { BACK, OTHER_MENU };
    /// <summary>
    /// Shows exclude and hides every other window; with a null exclude all windows are hidden. With
    /// no _previousWindow, previousWindow becomes the shown window itself.
    /// </summary>
    void HideAll_AndShow(GameObject exclude, HudBehavior hudBehavior, GameObject _previousWindow=null, MenuBehavior button_type=MenuBehavior.OTHER_MENU)
    {
        currentPanel = exclude;
        back_action = (button_type == MenuBehavior.BACK);
        if (hudBehavior == HudBehavior.HIDE_HUD)
        {
            tutorial.ShowHide(false);
        }
        SingletonBehaviour<HudManager>.instance.HudSetActive(hudBehavior == HudBehavior.SHOW_HUD);
		if (_previousWindow != null) {
			previousWindow = _previousWindow ;
		} else {
            previousWindow = exclude;
		}
		 
        
		foreach(GameObject obj in AllWindows)
		{
            // A null or destroyed exclude is false here, so no window stays active.
            if (exclude && obj == exclude)
            {
                exclude.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }
        // This object is on exactly when the HUD is hidden.
        OnHideHudObject.SetActive(hudBehavior == HudBehavior.HIDE_HUD);
    }

    /// <summary>
    /// Chooses the repair timer by health: above 0 uses the car-smashed time, otherwise the
    /// out-of-HP time. Unlike the career endings, this does not pause.
    /// </summary>
    public void EndGameMenu()
    {
        MobManager.instance.RemoveAllMobs();
        if (GameSettings.health > 0)
        {
            licznikRepairMe.timeToEnd = ResourcesManager.M_CarIsSmashed_D__time_counter;
        }
        else
        {
            licznikRepairMe.timeToEnd = ResourcesManager.M_OutOfHP_D__time_counter;
        }
        licznikRepairMe.run = true;
        M_OutOfHP_D__tittle_text_mesh.text = ResourcesManager.M_OutOfHP_D__tittle;
        M_CarIsSmashed_D__tittle_text_mesh.text = ResourcesManager.M_CarIsSmashed_D__tittle;
        SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateBoost();
		OpenWindow(saveMe);
	}

    public void EndGameMenuAtCareer()
    {
        MobManager.instance.RemoveAllMobs();
        FastPause();
        OpenWindow(Busted);
        BustedTime.Reset();
        BustedTime.OnEnable();
        GameSettings.summary = true;
        GameSettings.isCareerComplete = false;
		GameSettings.IsPlayerBusted = true;
        // Stops any pending Invoke of GrowProgress on this component.
        CancelInvoke("GrowProgress");
    }
    public void SuccessfulLevelMenuAtCareer()
    {
        MobManager.instance.RemoveAllMobs();
        FastPause();
        OpenWindow(Completed);
        GameSettings.summary = true;
        GameSettings.isCareerComplete = true;
        // The Completed window's Reward pays the mission's reward, once: until it is received.
        if (!LevelsManager.currentLevel.levelStatistic.IsRewardReceived)
        {
            // Uses the first Reward found under the Completed window.
            Reward reward = Completed.GetComponentsInChildren<Reward>()[0];
            reward.amount = LevelsManager.currentLevel.rewardCashValue;
            reward.RewardPlayer();
        }
        GameSettings.SetCareerLevelCompleted(LevelsManager.currentCareerLevelId);
        CancelInvoke("GrowProgress");
    }
    public void ContinueGameplay()
    {
        FastUnPause();
		HideAll_AndShow(null,HudBehavior.SHOW_HUD);
    }

    public static void FastPause()
    {
        // A time scale of 0 freezes physics and scaled time; the camera is paused separately.
        Time.timeScale = 0;
        CameraManager.instance.pause = 1;
    }
    
    public static void FastUnPause()
    {
        Time.timeScale = 1;
        CameraManager.instance.pause = 0;
    }

    public void GasOutFirstTime()
    {
        FastPause();
        GasFill.timeCount.run = false;
        GasFill.timeCount.finished = false;
        // The free-gas timer is stopped and preset to 1200, and one free gas is granted.
        GasFill.timeCount.timeToEnd = 1200;
        OpenWindow(firstTimeGas);
        GameSettings.SetOneFreeGas();
        PlayerPrefs.SetInt("firstTimeGass", 0);
    }

    public void GasOut(int time_to_get_one_free)
    {
        
        FastPause();
        GasFill.timeCount.run = true;
        GasFill.timeCount.finished = false;
        GasFill.timeCount.timeToEnd = time_to_get_one_free;
        OpenWindow(GasFill.gameObject);
    }

    public void ShowRateMe()
    {
        // The rate prompt shows in debug mode, or after more than 2 sessions on every tenth game
        // (10, 20, …). Devices with 980 MB of memory or less, and all other cases, go straight to
        // the main menu.
        if ((SingletonBehaviour<DebugManager>.instance.debug_mode) || (GameSettings.Number_of_sessions>2 && GameSettings.totalGames > 9 && GameSettings.totalGames % 10 == 0))
        {
			if (SystemInfo.systemMemorySize>980)
				{
		            FastPause();
		            OpenWindow(rateMe);
		            SingletonBehaviour<EventTrackManager>.instance.UiEvent("RateSystem");
				}
				else 
				{
					Application.LoadLevel(LevelsManager.MainMenuName);
				}

        }
        else
        {
            Application.LoadLevel(LevelsManager.MainMenuName);
        }
    }

    public void NitroOut()
    {
        FastPause();
        OpenWindow(nitro);
    }

    public void OnDisable()
    {
        // Makes sure the game is not left frozen when this manager is disabled.
        FastUnPause();
    }

    public void ShieldOut()
    {
        FastPause();
        OpenWindow(shield);
    }

    public void MysteryOut()
    {
        FastPause();
        OpenWindow(mystery);
    }
    

    // Update is called once per frame
    void Update()
    {
        // damageShake falls by about a factor of 2·deltaTime each frame, roughly e^(-2t), so about
        // 13% is left after one second.
        damageShake = Mathf.Lerp(damageShake, 0, Time.deltaTime * 2);
        // Offsets the HUD by a random amount within ±half the summed shake.
        hud.transform.localPosition = Vector3.right * (UnityEngine.Random.value - 0.5f) * (planeShake + damageShake+ speedShake);
        
    }

    IEnumerator LaunchFirstMissionTatiana() {
        // WaitForSeconds uses scaled time, so the wait does not advance while the game is paused.
        yield return new WaitForSeconds(1.85f);
        FastPause();
        OpenWindow(firstMissionTatiana);
        LevelsManager.currentLevel.levelStatistic.IsMemorableEventShown = true;
    }

}

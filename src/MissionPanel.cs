/*
 * Career mission picker. It shows the selected mission's splash, name, reward and lock state. It
 * also makes that mission the current career level. The left and right arrows step currentMission
 * and redraw. Beyond the last career level it shows a coming-soon locker instead.
 */
using UnityEngine;

public class MissionPanel : MonoBehaviour {
	private static MissionPanel _instance;

	public int currentMission;

	public TextMesh MissonName;
	public TextMesh MissonLabel;
	public GameObject[] MissionSplash;
	public GameObject Reward;
	public TextMesh RewardValue;
	public GameObject Locked;
	public GameObject PlayButton;

	public GameObject SuperLocker;

	public MissionChooseNext NextLeft;
	public MissionChooseNext NextRight;

	public static MissionPanel instance
	{
		get
		{
			return _instance;
		}
	}
	
	void Awake()
	{
		// Also gives both arrow buttons a back-reference to this panel.
		_instance = this;
		NextLeft.mpParent = this;
		NextRight.mpParent = this;
	}
	
	/// <summary>
	/// Assumes currentMission indexes both MissionSplash and Levels_Career.
	/// </summary>
	void SetIcons()
	{        
		SuperLocker.SetActive(false);

		foreach (GameObject splash in MissionSplash)
		{
			if (splash == MissionSplash[currentMission])
			{
				splash.SetActive(true);
			}
			else
			{
				splash.SetActive(false);
			}
		}
		
		// Browsing also selects the level, so Play starts the mission being shown.
		LevelsManager.CurrentMode = LevelMode.Career;
		LevelsManager.currentCareerLevelId = currentMission;

		if (LevelsManager.Levels_Career.Count > 0)
		{
			MissonName.text = LevelsManager.Levels_Career[currentMission].mission_name;
	        if (LevelsManager.Levels_Career[currentMission].levelStatistic.IsRewardReceived)
		    {
			    Reward.SetActive(false);
		    }
		    else
		    {
			    Reward.SetActive(true);
			    RewardValue.text = LevelsManager.Levels_Career[currentMission].rewardCashValue.ToString();			    
		    }		
		    
		    // A mission unlocks when it is the first one or the previous mission's reward was
		    // received. For example, mission 2 needs the reward for mission 1.
		    if (currentMission == 0 || LevelsManager.Levels_Career[currentMission - 1].levelStatistic.IsRewardReceived)
		    {
			    Locked.SetActive(false);
			    PlayButton.SetActive(true);
		    }
		    else
		    {
			    Locked.SetActive(true);
			    PlayButton.SetActive(false);
		    }					
		}
	}

	void OnEnable()
	{
	    // Reopening the panel starts at the career level played last.
	    currentMission = GameSettings.LastCareerLevelPlayed;
		ShowMenu();
	}
	
	public void OnNextRight()
	{
		currentMission += 1;
		ShowMenu();        
	}
	
	public void OnNextLeft()
	{
		currentMission -= 1;
		ShowMenu();
	}
	

	public void ShowMenu()
	{
		// Past the last level, everything is hidden except the locker.
		if (currentMission > LevelsManager.Levels_Career.Count - 1)
		{

			foreach (GameObject splash in MissionSplash)
			{
		        splash.SetActive(false);
			}
						
			Reward.SetActive(false);
			PlayButton.SetActive(false);
			Locked.SetActive(false);

			SuperLocker.SetActive(true);
		}
		else
		{
			SetIcons();
		}		
		
		switch (currentMission)
		{
		case 0:     //first
			MissonLabel.text = "MISSION 1:";			
			// The left arrow is hidden at mission 0 and the right arrow in the coming-soon state,
			// which bounds stepping from these buttons.
			NextLeft.gameObject.SetActive(false);
			NextRight.gameObject.SetActive(true);
			break;
		case 1:     //second
			MissonLabel.text = "MISSION 2:";
			NextLeft.gameObject.SetActive(true);
			NextRight.gameObject.SetActive(true);
			break;

		case 2:     //third
			MissonLabel.text = "MISSION 3:";
			NextLeft.gameObject.SetActive(true);
			NextRight.gameObject.SetActive(true);
			break;

		default: //sorry, coming soon
			// Labels the placeholder as the mission after the last real level. For example, 3
			// levels give "MISSION 4:".
			MissonLabel.text = "MISSION " + (LevelsManager.Levels_Career.Count + 1)  + ":";
			MissonName.text = "Coming Soon!";
			NextLeft.gameObject.SetActive(true);
			NextRight.gameObject.SetActive(false);
			break;
		}
    }    
}

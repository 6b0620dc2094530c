/*
 * Fills the end-of-run summary screen from static PlayerSettings values when it starts. It shows
 * the leaderboard scores, the last and top speeds and the run's score, and turns on one of six
 * praise objects depending on whether a score or speed record was set. Only runs that set a record
 * add to totalScore, scaled by one plus doublePack. The settings are then saved and the main
 * menu's score display is refreshed.
 */
using UnityEngine;

public class summary : MonoBehaviour
{
	public TextMesh[] LeaderBoardsText;
	public VelocityText lastSpeed;
	public VelocityText topSpeed;
	public TextMesh score;
	public GameObject[] great;
	private void Start()
	{
		this.updateLeaderBoardsText();
	}
	public void updateLeaderBoardsText()
	{
		// All six praise objects are hidden first, so only the one picked below stays visible if
		// this runs again.
		this.great[0].SetActiveRecursively(false);
		this.great[1].SetActiveRecursively(false);
		this.great[2].SetActiveRecursively(false);
		this.great[3].SetActiveRecursively(false);
		this.great[4].SetActiveRecursively(false);
		this.great[5].SetActiveRecursively(false);
		Debug.Log("record : " + PlayerSettings.isSpeedRecord + " " + PlayerSettings.isScoreRecord);
		// Each label reads the leaderboard entry at its own index, so leaderBoard_score needs at
		// least as many entries as there are labels.
		for (int i = 0; i < this.LeaderBoardsText.Length; i++)
		{
			this.LeaderBoardsText[i].text = PlayerSettings.leaderBoard_score[i].ToString();
		}
		this.lastSpeed.speed = PlayerSettings.speed;
		this.lastSpeed.updateText();
		this.topSpeed.speed = PlayerSettings.speedRecord;
		this.topSpeed.updateText();
		if (PlayerSettings.isScoreRecord)
		{
			if (PlayerSettings.isSpeedRecord)
			{
				this.great[5].SetActiveRecursively(true);
				this.score.text = PlayerSettings.score.ToString("F0");
				// A combined record counts double: a score of 120 with doublePack 1 adds 2 × 120 ×
				// 2 = 480, with the fraction cut off by the int cast.
				PlayerSettings.totalScore += (int)(2f * PlayerSettings.score * (1 + PlayerSettings.doublePack));
			}
			else
			{
				this.great[3].SetActiveRecursively(true);
				this.score.text = PlayerSettings.score.ToString("F0");
				PlayerSettings.totalScore += (int)(PlayerSettings.score * (float)(1 + PlayerSettings.doublePack));
			}
		}
		else if (PlayerSettings.isSpeedRecord)
		{
			this.great[4].SetActiveRecursively(true);
			this.score.text = PlayerSettings.score.ToString("F0");
			PlayerSettings.totalScore += (int)(PlayerSettings.score * (float)(1 + PlayerSettings.doublePack));
		}
		else
		{
			this.score.text = PlayerSettings.score.ToString("F0");
			// With no record, the score picks the praise: below 10 shows great[0], above 500 shows
			// great[2], and 10 to 500 shows great[1].
			if (PlayerSettings.score < 10f)
			{
				this.great[0].SetActiveRecursively(true);
			}
			else
			{
				if (PlayerSettings.score > 500f)
				{
					this.great[2].SetActiveRecursively(true);
				}
				else
				{
					this.great[1].SetActiveRecursively(true);
				}
			}
		}
		PlayerSettings.save();
		MainMenuControler.instance.updateGuiScore();
	}
}

/*
 * Shows the cash earned for a new score as a whole number. Each time it is enabled, it goes back
 * to the record screen and hides the share screen.
 */
using UnityEngine;

public class NotificationScore : MonoBehaviour {

    public TextMesh cash;
    public TextMesh freeCash;

    public GameObject Record_screen;
    public GameObject Share_screen;

    public void updateLeaderBoardsText()
    {
        cash.text = GameSettings.CashErnedForNewScore.ToString("F0");
    }

    void Start()
    {
        // The text is filled only once here; later changes need a call to updateLeaderBoardsText.
        updateLeaderBoardsText();
    }

    void OnEnable() 
    {
        Record_screen.SetActive(true);
        Share_screen.SetActive(false);
    }
}

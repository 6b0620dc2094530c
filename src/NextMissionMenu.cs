/*
 * Opens the mission menu at the first career level whose reward has not been received.
 */
using UnityEngine;

public class NextMissionMenu : MenuButton {

    public MissionPanel mp;
    private int next_id;
    public override void OnTouch()
    {
        // next_id ends at the first level without a received reward, or at the last index if every
        // reward was received. For example, rewards received for levels 0 and 1 only gives 2. With
        // no levels, next_id keeps its previous value.
        for (int i = 0; i < LevelsManager.Levels_Career.Count; i++)
        {
            if (LevelsManager.Levels_Career[i].levelStatistic.IsRewardReceived == true)
            {
                next_id = i;
            }
            else
            {
                next_id = i;
                break;
            }
        }

        MainMenuControler.instance.ChangeMenuCamera(MainMenuControler.instance.MissionMenu.id, false);
        mp.currentMission = next_id;
        mp.ShowMenu();
    }
}

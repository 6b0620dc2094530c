/// <summary>
/// An arrow of the missions panel: a touch moves mpParent (set by MissionPanel) to the mission on
/// its side.
/// </summary>
public class MissionChooseNext : MenuButton
{
    public MissionPanel mpParent;
    public bool right;

    public override void OnTouch()
    {
        if (right)
            mpParent.OnNextRight();
        else
            mpParent.OnNextLeft();
    }
}

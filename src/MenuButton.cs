using UnityEngine;

/// <summary>
/// A button: the touch TalvemexInputManager delivers calls OnTouch().
/// </summary>
public class MenuButton : Touchable
{
    public override void OnTouch(Vector3 position)
    {
        OnTouch();
    }

    public virtual void OnTouch()
    {
    }
}

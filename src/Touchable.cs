using UnityEngine;

/// <summary>
/// An object on the touch layer that TalvemexInputManager's raycast hits; a Locked one gets no touches.
/// </summary>
public class Touchable : MonoBehaviour
{
    public bool Locked = false;

    public virtual void OnTouch(Vector3 position)
    {
    }

    public virtual void OnHold(Vector3 position)
    {
    }

    public virtual void OnTouchEnd()
    {
    }
}

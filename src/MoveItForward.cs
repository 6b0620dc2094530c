using UnityEngine;

/// <summary>
/// Moves its object along its own forward at velocity, so an oncoming mob turned 180 degrees drives
/// toward the player.
/// </summary>
public class MoveItForward : MonoBehaviour
{
    private float _velocity;
    public bool freezeVelocity;

    /// <summary>
    /// While freezeVelocity is set, assignments are ignored.
    /// </summary>
    public float velocity
    {
        get { return _velocity; }
        set
        {
            if (!freezeVelocity)
                _velocity = value;
        }
    }

    /// <summary>
    /// A freeze holds only the mobs on the road when the mode changed; a pooled mob taken again
    /// follows the speed it is given.
    /// </summary>
    void OnEnable()
    {
        freezeVelocity = false;
    }

    void FixedUpdate()
    {
        transform.position += transform.forward * _velocity * Time.deltaTime;
    }
}

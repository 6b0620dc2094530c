using UnityEngine;

/// <summary>
/// Damage to the player car: a hit by tagged traffic, and the share a chest deals.
/// </summary>
public class CarCollisions : MonoBehaviour
{
    /// <summary>
    /// Damage one chest hit deals before its type's factor.
    /// </summary>
    [HideInInspector] public float chestDamage;

    /// <summary>
    /// A new car has not been hit yet.
    /// </summary>
    void Awake()
    {
        GameSettings.killerTag = null;
    }

    public void SetupChestDamage()
    {
        chestDamage = 1f / GetComponent<Parametrs>().damageResistance;
    }

    /// <summary>
    /// Traffic carries a tag, which becomes the killer tag; untagged things (the road) and chests,
    /// which act by themselves, do not count, nor anything that hits a dead car. A hit within half
    /// a lane of the car's x is a rear (or head-on) hit, any other a side hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        if (other.tag == "Untagged" || other.GetComponent<ChestBehaviour>() != null || GetComponent<CarMovement>().death)
            return;
        GameSettings.killerTag = other.tag;
        bool rear = Mathf.Abs(other.transform.position.x - transform.position.x) < 1.25f;
        PlayerManager.instance.damage += rear ? ResourcesManager.TruckRearDMG : ResourcesManager.TruckSideDMG;
    }
}

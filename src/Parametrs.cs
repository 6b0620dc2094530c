using UnityEngine;

/// <summary>
/// A car's own figures, read by the run, the shop and the wheels.
/// </summary>
public class Parametrs : MonoBehaviour
{
    /// <summary>
    /// While shieldOn is set, damage chests do not hurt the car.
    /// </summary>
    public class Shield
    {
        public bool shieldOn;
    }

    public Shield shield = new Shield();
    /// <summary>
    /// The car's id: its index in CarPrefabsContainer and the key of its saved paint and parts.
    /// </summary>
    public int prefabId;
    /// <summary>
    /// A chest hit deals 1 / damageResistance before its type's factor.
    /// </summary>
    public float damageResistance = 3f;
    /// <summary>
    /// How fast the car closes on its lane, per second; lower handling also makes a push last longer.
    /// </summary>
    public float handling = 5f;
    /// <summary>
    /// Nitro burnt per second of turbo.
    /// </summary>
    public float turboBurning = 1f;
    /// <summary>
    /// The speed the wheels turn at on the main menu stand.
    /// </summary>
    public float mainMenuVelocity = 10f;
    /// <summary>
    /// The mystery box extras fitted to this car, hidden until the box is bought.
    /// </summary>
    public GameObject[] MBextras;

    public void MBextrasON()
    {
        foreach (GameObject extra in MBextras)
            extra.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// A set of chests laid out as children of a preset prefab, which AttachChestPreset puts on a road
/// part.
/// </summary>
public class ChestsPreset : MonoBehaviour
{
    private ChestBehaviour[] _chests;

    /// <summary>
    /// Sets each chest up where it stands; a chest's own rules may drop it at once.
    /// </summary>
    public void Init()
    {
        _chests = gameObject.GetComponentsInChildren<ChestBehaviour>();
        foreach (ChestBehaviour chest in _chests)
            chest.SetUpStacionary();
    }

    /// <summary>
    /// Discharges the chests still left.
    /// </summary>
    public void Disable()
    {
        foreach (ChestBehaviour chest in _chests)
            if (chest != null)
                chest.DischargeChest();
    }
}

/*
 * Takes a free chest from ChestManager and sets it up at this node as a crane or a drum, according
 * to type. Any other type gets nothing.
 */
using UnityEngine;

public class PartLevel_ObstacleGeneration : MonoBehaviour
{
    GameObject thisChest;

    public ChestType type = ChestType.damage_crane;

    public void SetUp()
    {
        if (type == ChestType.damage_crane)
        {
            // A node keeps the first chest it gets, so repeated SetUp calls do nothing. If no
            // chest is free, the node stays empty and a later call tries again.
            if (thisChest != null)
                return;

            thisChest = ChestManager.instance.GetFree(ChestType.damage_crane);
            if (thisChest == null)
                return;
            thisChest.GetComponent<ChestBehaviour>().SetUpCrain(gameObject.transform);
        }
        if (type == ChestType.drum)
        {
            if (thisChest != null)
                return;
            thisChest = ChestManager.instance.GetFree(ChestType.drum);

            if (thisChest == null)
                return;
            thisChest.GetComponent<ChestBehaviour>().SetUpDrum(gameObject.transform);
        }
    }
}

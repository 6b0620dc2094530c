using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of chests, one per chest type, filled at Awake with poolSize copies of each listed prefab.
/// A chest taken from a pool is active until ChestBehaviour discharges it back.
/// </summary>
public class ChestManager : SingletonBehaviour<ChestManager>
{
    /// <summary>
    /// A pool of copies of one chest type; GetFree gives null when every copy is in use.
    /// </summary>
    public class ChestPool : Container<ChestBehaviour>
    {
        public GameObject GetFree()
        {
            ChestBehaviour chest = TakeFreeElement();
            return chest == null ? null : chest.gameObject;
        }
    }

    /// <summary>
    /// The kinds of chest a mob throws; plain is the mix of gold, boost, health and damage.
    /// </summary>
    public enum ChestGenerationType { plain }

    /// <summary>
    /// The chest prefabs, each with listOwner set and its ChestBehaviour.chestType the same as the
    /// entry's chestType.
    /// </summary>
    public Chest[] chests;
    public int poolSize = 20;

    [HideInInspector] public ChestPool gold_Container;
    [HideInInspector] public ChestPool boost_Container;
    [HideInInspector] public ChestPool damage_Container;

    private Dictionary<ChestType, ChestPool> _pools = new Dictionary<ChestType, ChestPool>();
    private System.Random _rand = WorldManager.rand;

    void Awake()
    {
        foreach (ChestType type in System.Enum.GetValues(typeof(ChestType)))
            _pools[type] = new ChestPool();
        foreach (Chest chest in chests)
            _pools[chest.chestType].AddElement(chest.chestPrefab.GetComponent<ChestBehaviour>(), poolSize);
        gold_Container = _pools[ChestType.gold];
        boost_Container = _pools[ChestType.boost];
        damage_Container = _pools[ChestType.damage];
    }

    public GameObject GetFree(ChestType type)
    {
        return _pools[type].GetFree();
    }

    /// <summary>
    /// Gold only when onlyGold is set; otherwise damage at ResourcesManager.DamageChestDistribution,
    /// health at ResourcesManager.HealthPacksDistribution, and gold or boost evenly for the rest.
    /// </summary>
    public GameObject GenerateForMob(bool onlyGold, ChestGenerationType generationType)
    {
        ChestType type = ChestType.gold;
        if (!onlyGold)
        {
            double roll = _rand.NextDouble();
            if (roll < ResourcesManager.DamageChestDistribution)
                type = ChestType.damage;
            else if (roll < ResourcesManager.DamageChestDistribution + ResourcesManager.HealthPacksDistribution)
                type = ChestType.health;
            else if (_rand.NextDouble() < 0.5)
                type = ChestType.boost;
        }
        return GetFree(type);
    }

    /// <summary>
    /// Puts a chest back in its pool and switches it off.
    /// </summary>
    public void Discharge(GameObject chest)
    {
        ChestBehaviour behaviour = chest.GetComponent<ChestBehaviour>();
        _pools[behaviour.chestType].ReturnElement(behaviour);
    }
}

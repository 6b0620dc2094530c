/// <summary>
/// Kinds of chest; ChestBehaviour.Switch gives each its effect on contact.
/// </summary>
public enum ChestType
{
    MB,
    explosive,
    health,
    boost,
    gold,
    damage,
    damage_air,
    damage_crane,
    drum
}

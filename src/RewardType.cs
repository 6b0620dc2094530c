/// <summary>
/// What a Reward pays: cash or health packs.
/// </summary>
public enum RewardType
{
    CASH,
    HP
}

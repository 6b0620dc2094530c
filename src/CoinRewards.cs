/// <summary>
/// The coin amounts a scratch card slot can hold; each value is its amount in cash.
/// </summary>
public enum CoinRewards
{
    a100 = 100,
    a500 = 500,
    a1000 = 1000,
    a10000 = 10000
}

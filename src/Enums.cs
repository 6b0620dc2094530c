/// <summary>
/// Compass directions, where each opposite pair are negatives of each other; plus two currencies.
/// </summary>
public enum WorldDirection
{
    North = -1,
    East = -2,
    West = 2,
    South = 1
}
public enum currencies
{
    Dolar,
    Euro
}

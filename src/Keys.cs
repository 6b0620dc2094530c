/// <summary>
/// The health packs, as the save-me menu counts and spends them and the shop sells them.
/// </summary>
public class Keys
{
    public static int Count()
    {
        return GameSettings.health;
    }

    /// <summary>
    /// Spends n and returns how many are left; with fewer than n it spends nothing and returns -1.
    /// </summary>
    public static int Use(int n)
    {
        if (GameSettings.health < n)
            return -1;
        GameSettings.health -= n;
        return GameSettings.health;
    }

    /// <summary>
    /// Adds n and saves, since a purchase of health alone is saved nowhere else.
    /// </summary>
    public static void Buy(int n)
    {
        GameSettings.health += n;
        GameSettings.Save();
    }
}

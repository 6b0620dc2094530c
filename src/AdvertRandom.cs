using UnityEngine;

/// <summary>
/// The coin toss for a full-screen ad: each read of value is a new draw, true one time in two.
/// </summary>
public class AdvertRandom
{
    public static bool value
    {
        get { return Random.Range(1, 3) == 1; }
    }
}

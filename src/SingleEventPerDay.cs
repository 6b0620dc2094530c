using System;
using UnityEngine;

/// <summary>
/// Something that happens once a day: Available until Consume, and again from the next local day.
/// The day of the last Consume is kept in PlayerPrefs as DateTime.ToBinary text.
/// </summary>
public class SingleEventPerDay
{
    private string key;

    public SingleEventPerDay(string name)
    {
        key = "SingleEventPerDay_" + name;
    }

    public bool Available
    {
        get { return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key, "0"))).Date != DateTime.Today; }
    }

    public void Consume()
    {
        PlayerPrefs.SetString(key, DateTime.Now.ToBinary().ToString());
    }
}

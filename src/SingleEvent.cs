using UnityEngine;

/// <summary>
/// Something that happens once: firstTime holds until Consume, kept in PlayerPrefs under the name
/// and id.
/// </summary>
public class SingleEvent
{
    private string key;

    public SingleEvent(string name, string id)
    {
        key = "SingleEvent_" + name + "_" + id;
    }

    public bool firstTime
    {
        get { return PlayerPrefs.GetInt(key, 1) == 1; }
    }

    public void Consume()
    {
        PlayerPrefs.SetInt(key, 0);
    }
}

using UnityEngine;

/// <summary>
/// Base of the scene's manager scripts: instance is the scene's one T, found once and kept until
/// it is destroyed; instance_ may be set by the object itself.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance_;

    public static T instance
    {
        get
        {
            if (instance_ == null)
            {
                T[] found = FindObjectsOfType<T>();
                instance_ = found.Length > 0 ? found[0] : null;
            }
            return instance_;
        }
    }

    public SingletonBehaviour()
    {
    }
}

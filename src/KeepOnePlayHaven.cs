using UnityEngine;

//delete duplicates that were caused by using ads on multiple levels,
//so i had to mark the object "dontdestroy"
public class KeepOnePlayHaven : MonoBehaviour {

    static bool objectCreated = false;
    
    void Awake()
    {
        // The static flag survives scene loads, so the first object is kept and every later copy
        // is destroyed at once.
        if (!objectCreated)
        {
            objectCreated = true;
			DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
}

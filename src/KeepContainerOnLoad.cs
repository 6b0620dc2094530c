using UnityEngine;

/// <summary>
/// Keep container on load.
/// </summary>
public class KeepContainerOnLoad : MonoBehaviour {
	
	static bool objectCreated = false; //static so it will be available even before Awake()
	
	/// <summary>
	/// Messages that this object is not duplicated.
	/// </summary>
	void Awake(){
		// Only the first instance survives scene loads. Any later copy, such as one from a
		// reloaded scene, is destroyed at once.
		if(!objectCreated)
		{	//if this object is not created yet
			objectCreated = true;
			
			//won't destroy when changes the level,....
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			//if this object was already created before, destroy it immediatly for avoiding duplications
			DestroyImmediate(this.gameObject);
			return;
		}
	}
}

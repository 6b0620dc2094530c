using UnityEngine;

/// <summary>
/// While this object is enabled, it hides every object in objects and shows every object in
/// objectsToShow; disabling it reverses both.
/// </summary>
public class HiddeOtherOnEnable : MonoBehaviour {
    public GameObject[] objects;
    public GameObject[] objectsToShow;
	// Use this for initialization
	void Start () {
	// Repeats what OnEnable just did, which sets the same states again.
	OnEnable();
		
	}
	
	void OnEnable () {
	 foreach(GameObject g in objects){
		g.SetActive(false);
	}
	 foreach(GameObject g in objectsToShow){
		g.SetActive(true);
	}
	}
	   void OnDisable () {
	 foreach(GameObject g in objects){
		g.SetActive(true);
	}
	 foreach(GameObject g in objectsToShow){
		g.SetActive(false);
	}
	}
}

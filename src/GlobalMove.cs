using UnityEngine;

/// <summary>
/// Every callback is empty, so the component has no effect.
/// </summary>
public class GlobalMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void LateUpdate() { 

     
    }
}

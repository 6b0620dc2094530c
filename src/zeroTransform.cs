using UnityEngine;

public class zeroTransform : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Rotation and scale are kept; without a parent this means world origin.
		transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

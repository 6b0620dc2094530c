using UnityEngine;

public class FloatingCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The offset is added each frame rather than set, so the size of the bob depends on frame
		// rate.
		transform.localPosition+= Vector3.up*Mathf.Sin(Time.time)*.005f;
	}
}

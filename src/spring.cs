using UnityEngine;

public class spring : MonoBehaviour {

	public GameObject atach;
	// Use this for initialization
	void Start () {
		// Detached from its parent so that it moves only under its own physics.
		transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 toA = atach.transform.position - transform.position;
		// The pull toward atach is 1000 divided by the distance, so it gets stronger as they come
		// closer; at zero distance this divides by zero.
		rigidbody.AddForce(1000 * toA.normalized / Vector3.Distance(atach.transform.position,transform.position),ForceMode.Acceleration);
	}
}

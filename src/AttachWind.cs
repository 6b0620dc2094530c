/*
 * Keeps a wind particle effect following this object along the world forward axis, and switches
 * its look between strong and weak.
 */
using UnityEngine;

public class AttachWind : MonoBehaviour {
    public Transform wind;
    private Vector3 _windLocalPosition;

	// Use this for initialization
	void Awake ()
	{
	    // Stores the wind's starting offset in this object's local space, so Update can track that
	    // point as the object moves and turns. The wind must be assigned before Awake runs.
	    _windLocalPosition = transform.InverseTransformPoint(wind.position);
	}

    public void superWindOn()
    {
        wind.gameObject.particleSystem.emissionRate = 25;
        wind.gameObject.particleSystem.startSpeed = 80;
        wind.gameObject.particleSystem.startColor = new Color(1, 1, 1, 0.75f);
    }

    public void superWindOff()
    {
        wind.gameObject.particleSystem.emissionRate = 5;
        wind.gameObject.particleSystem.startSpeed = 50;
        wind.gameObject.particleSystem.startColor = new Color(1, 1, 1, 0.13671875f);
    }

	// Update is called once per frame
	void Update () {
	    // Only the world z of the tracked point is used, moved 20 further and reduced by this
	    // object's height. The x is always 0 and the y is 2.2. Example: point at z 100 with the
	    // object at y 5 gives (0, 2.2, 115).
	    wind.position = (transform.TransformPoint(_windLocalPosition).z + 20 - transform.position.y)*Vector3.forward + Vector3.up*2.2f;
        wind.rotation = Quaternion.Euler(0, -180, 0);
	}
}

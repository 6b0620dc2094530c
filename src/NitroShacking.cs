using UnityEngine;

public class NitroShacking : MonoBehaviour {

    Vector3 scale;
	// Use this for initialization
	void Start () {
        scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        // Random tilt of up to one degree either way every frame.
        transform.localRotation =Quaternion.Euler(new Vector3(2f*(Random.value-0.5f), 0f, 0f));
        // Scale pulses by plus or minus ten percent, about 9.5 times a second.
        transform.localScale = (1f + Mathf.Sin(Time.time * 60) / 10f) * scale;
	}
}

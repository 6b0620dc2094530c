/*
 * Spins the object about Y by 3600 × (clamped sin(time / 5))^10 degrees, so it stays almost still
 * and then turns sharply near each sine peak, about every 31 s.
 */
using UnityEngine;

public class FunkyRotate : MonoBehaviour {

    void Start () {
	
	}

    void FixedUpdate()
    {
        transform.localRotation = Quaternion.Euler(0, 60.0f * 60.0f * Mathf.Pow(Mathf.Clamp01(Mathf.Sin(Time.time / 5.0f)), 10.0f), 0);
    }
    
}

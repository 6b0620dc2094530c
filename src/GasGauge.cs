/*
 * Turns a gauge needle according to the time left until 600 seconds after the last gas time.
 */
using UnityEngine;
using System;

public class GasGauge : MonoBehaviour {
    
    public float startPoint;
    public float endPoint;

	
	// Update is called once per frame

	void Update () {

        TimeSpan span = GameSettings.GetLastTimeForGas().AddSeconds(600) - DateTime.Now;

        var msLeft = (int)span.TotalMilliseconds;

        // msLeft / 1000 is in seconds and Mathf.Lerp clamps t, so with 300 s left t is -299 and
        // the needle rests at startPoint, moving only in the last second.
        transform.localRotation = Quaternion.Euler( new Vector3(90, Mathf.Lerp(startPoint, endPoint, 1 - msLeft / 1000.0f), 0));
       
        
	
	}
}

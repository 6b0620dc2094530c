using UnityEngine;

public class Pulse2 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Uses Time.time, so every instance pulses in step between red and transparent.
		GetComponent<Renderer>().material.SetColor("_TintColor",Color.Lerp(new Color(1.0f,0,0,1.0f),new Color(0,0,0,0), (1.0f +Mathf.Sin(2*Time.time*3.14f))/2.0f));
	}
}

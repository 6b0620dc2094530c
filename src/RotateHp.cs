using UnityEngine;

public class RotateHp : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins 20 degrees per second of game time from TimeManager.
		transform.Rotate(0,0,20*TimeManager.instance.deltaTime);
	}
}

using UnityEngine;

public class Priority : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// A queue above 4000 places this material after the overlay range, so it draws over other
		// geometry.
		GetComponent<Renderer>().material.renderQueue=4001;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

using UnityEngine;

public class Pulse : MonoBehaviour
{
	TextMesh text;

	float time;

	// Use this for initialization
	void Start ()
	{
		text = GetComponent <TextMesh>();
	}

	void OnEnable ()
	{
		time = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reset in OnEnable so each show starts from the same phase.
		time	+=	Time.deltaTime;

		// The blend factor runs 0 to 1 about once per second, fading the text between opaque and
		// transparent white.
		text.color =  Color.Lerp (Color.white, new Color (1.0f, 1.0f, 1.0f, 0.0f), (1.0f + Mathf.Sin (2 * time * 3.14f)) / 2.0f);
	}
}

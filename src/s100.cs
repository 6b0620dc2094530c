using UnityEngine;

public class s100 : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnTouch(){
		// Debug button: sets a display speed of 40 * 2.5 = 100.
		SingletonBehaviour<PlayerManager>.instance.Speed = 40;
	}
}

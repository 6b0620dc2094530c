using UnityEngine;

public class s350 : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnTouch(){
		// Debug button: sets a display speed of 140 * 2.5 = 350.
		SingletonBehaviour<PlayerManager>.instance.Speed = 140;
	}
}

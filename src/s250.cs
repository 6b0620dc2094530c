using UnityEngine;

public class s250 : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnTouch(){
		// Debug button: sets a display speed of 100 * 2.5 = 250.
		SingletonBehaviour<PlayerManager>.instance.Speed = 100;
	}
}

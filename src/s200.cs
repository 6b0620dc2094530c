using UnityEngine;

public class s200 : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnTouch(){
		// Debug button: sets a display speed of 80 * 2.5 = 200.
		SingletonBehaviour<PlayerManager>.instance.Speed = 80;
	}
}

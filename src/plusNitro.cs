using UnityEngine;

public class plusNitro : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void OnTouch(){
		// Debug button: adds 5 boost, capped at capacity.
		SingletonBehaviour<PlayerManager>.instance.Nitro.addNitro(5);
	}
}

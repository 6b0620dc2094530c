using UnityEngine;

public class health : MenuButton {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Touching this button does nothing.
	/// </summary>
	public override void OnTouch(){
	}
}

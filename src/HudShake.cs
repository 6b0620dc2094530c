using UnityEngine;

/// <summary>
/// Both callbacks are empty; shaking is done in GuiManager.Update.
/// </summary>
public class HudShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

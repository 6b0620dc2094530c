using UnityEngine;

/// <summary>
/// Has no behaviour of its own beyond the touch handler.
/// </summary>
public class NextTip : MenuButtonSWRVE {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Advances first so the tracked value names the new screen, one-based: tip index 2 gives
    /// "screen_3".
    /// </summary>
    public override void OnTouch() {
        TipsList.instance.next();
        extraValue = "screen_" + (TipsList.instance.current+1).ToString();
        base.OnTouch();      
    }
}

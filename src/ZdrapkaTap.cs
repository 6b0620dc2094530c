using UnityEngine;

public class ZdrapkaTap : MenuButton {

    public int i = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Tells the scratch card which slot was tapped, then resolves the reward.
    /// </summary>
    override public void OnTouch()
    {
        Zdrapka.instance.bonus = i;
        Zdrapka.instance.NewBonus();
    }
}

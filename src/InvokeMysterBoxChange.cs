/*
 * Swaps the old object for the new one, switches the phantom setting on and refreshes the item
 * icon through its enable handler.
 */
using UnityEngine;

public class InvokeMysterBoxChange : MonoBehaviour {

	public GameObject Old;
	public GameObject New;
	public SpecialItemInGameplay icon;

	public void InvokeMysteryChange()
	{
		Old.SetActive (false);
		New.SetActive(true);
		GameSettings.phantomON=1;
		icon.OnEnable();
		Debug.Log("CHANGEE ------------------ ");

	}

}

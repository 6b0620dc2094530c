/*
 * Holds a TimeCount reference set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class FillTankMenu : MonoBehaviour {

	public TimeCount timeCount;
}

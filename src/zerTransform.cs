/*
 * A MonoBehaviour whose Start and Update are both empty, so it does nothing.
 */
using UnityEngine;

public class zerTransform : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}

/*
 * Moves this object from start toward end as the shared load progress rises.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour {

	public Vector3 start;
	public Vector3 end;

	void Update()
	{
		transform.localPosition = Vector3.Lerp( start, end, LoadLevelAsynchronic.progress );
	}
}

/*
 * Sizes this orthographic camera and places the top and down objects from the main camera's aspect
 * ratio: 1/aspect blends minSize to maxSize, e.g. 16:9 gives 0.5625 and a size of about 0.43 with
 * the defaults. Top objects sit at negative z, down objects at positive z; WakeUp reactivates and
 * recomputes.
 */
using UnityEngine;

public class FixOrto : MonoBehaviour, IWakeUp {
	public GameObject[] top;
	public GameObject[]down;
	public float minSize=.35f;
	public float maxSize=.5f;
	public float minResize=.35f;
	public float maxResize=.5f;


	void Fix(){
		GetComponent<Camera>().orthographicSize=Mathf.Lerp(minSize,maxSize,1/Camera.main.aspect);
		foreach (GameObject item in down) {
			item.transform.localPosition=-Vector3.back*Mathf.Lerp(minResize,maxResize,1/Camera.main.aspect);
		}
		foreach (GameObject item in top) {
			item.transform.localPosition=Vector3.back*Mathf.Lerp(minResize,maxResize,1/Camera.main.aspect);
		}
	}

	// Use this for initialization
	void Start () {
		Fix ();
	}

	public void WakeUp()
	{
		gameObject.SetActive(true);
		Fix();
	}
	
	public void Sleep()
	{
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	}
}

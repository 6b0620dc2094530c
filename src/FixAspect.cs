/*
 * At Start, adjusts every camera in the scene to its aspect ratio, with Mathf.Lerp clamping
 * aspect/1.5 to at most 1. In the main menu the field of view falls from 63 toward 31, e.g. aspect
 * 1.33 gives t≈0.89 and about 34.6. In gameplay, screens narrower than 1.5 scale the GUI down and
 * spread the two buttons apart.
 */
using UnityEngine;

public class FixAspect : MonoBehaviour {
	public GameObject Gui;
	public GameObject button01;
	public GameObject button02;
	// Use this for initialization
	void Start () {
		Camera [] cams = FindObjectsOfType<Camera> ();
		foreach (Camera cam in cams) {
			bool ratio1_5Max=cam.aspect<1.5f;
			float t=cam.aspect/1.5f;
			if(LevelsManager.IsInMainMenu){
				cam.fieldOfView=Mathf.Lerp(63,31,t);
			}else if(ratio1_5Max){
				Gui.transform.localScale*=Mathf.Lerp(0.6f,1f, t);
				button01.transform.localPosition-=t*0.1146f*Vector3.right;
				button02.transform.localPosition+=t*0.1146f*Vector3.right;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

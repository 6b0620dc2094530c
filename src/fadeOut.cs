/*
 * Darkens the splash logo by fading the object's material colour from transparent to opaque black
 * once run is called.
 */
using UnityEngine;
using System.Collections;

//sciemnia logo splash
public class FadeOut : MonoBehaviour {
	void Start(){
		
	}
	IEnumerator runFadeOut ()
	{
		float alfa = 0f;
		
		while (alfa < 1f)
		{
			gameObject.renderer.material.SetColor("_Color", new Color(0,0,0,alfa));
			alfa += 0.02f;
			yield return new WaitForSeconds(0.01f);
		}
	}
	public void run ()
	{
		StartCoroutine(runFadeOut());
	}
	void Update(){
		
	}
}

/*
 * Moves the logo in a straight line from start to end while fading it in and out, then waits a
 * random 0 to 2 seconds before starting again from start. Each instance begins at a random point
 * along the path, so several logos stay out of step; all of them share one static Random.
 */
using System;
using UnityEngine;
using System.Collections;
using ExtensionMethods;

public class VelbeBexLogoType : MonoBehaviour {
	public GameObject start,end;
	public Vector3 translateVector;
	public GameObject LogoType;
	public float speed;
	private float distance;
	private bool locked;

	public static System.Random rand = new System.Random();
	// Use this for initialization
	void Start () {
		LogoType.transform.position = start.transform.position;
		translateVector = end.transform.position - start.transform.position;
		distance = (float)rand.NextDouble();
	}
	IEnumerator wait(){
		locked = true;
		yield return new WaitForSeconds((float)rand.NextDouble() * 2);
		locked = false;
	}
	// Update is called once per frame
	void Update () {
		if (!locked){
			LogoType.transform.position = start.transform.position + translateVector * distance;
			// Alpha follows sin(distance·π): 0.5 gives about 1, full opacity, while values near 0
			// and 1 give almost none.
			LogoType.renderer.material.SetColor("_Color", new Color(1, 1, 1, Mathf.Sin(distance * 3.14f)));
			distance += Time.deltaTime * speed;
			// While the coroutine holds locked, Update does nothing and the logo stays where it
			// was last placed, near end and almost transparent.
			if (distance > 1) {
				distance = 0;
				this.StartCoroutine(wait());
			}
		}
	}
}

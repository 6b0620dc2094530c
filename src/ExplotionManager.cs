/*
 * Keeps a pool of 25 inactive copies of the explosion prefab, made at Start, and places and fires
 * one at a missile position on request. When all 25 are active the request is skipped;
 * ReturnElement deactivates one so it can be reused.
 */
using UnityEngine;

public class ExplotionManager : SingletonBehaviour<ExplotionManager> {
	public ExplosionController explosion1;
	private Container<ExplosionController> explosionContainer = new Container<ExplosionController>();
	public Color a;
	public Color b;
	
	void Start () {
		explosionContainer.AddElement(explosion1, 25);
	}

	public void MissileExplotionInitiation(Vector3 missilePosition){
		ExplosionController explotionElement = explosionContainer.TakeFreeElement();
		if (explotionElement == null)
			return;
		explotionElement.transform.position = missilePosition;
		explotionElement.Explode();
	}
	public void ReturnElement(ExplosionController explosion){
		explosionContainer.ReturnElement(explosion);
	}
}

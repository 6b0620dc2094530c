/*
 * Follow camera that trails the player. The set*Camera methods choose a preset of height, distance
 * and look-above values, and Update eases the camera toward that preset every frame while pause is
 * 0. Shake pushes a decaying back-and-forth offset into _shake, which Update adds to position and
 * aim. FOV also eases toward fov, and the local scale tracks how far FOV has moved from its value
 * in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{	
	private static CameraManager _instance;
	public static CameraManager instance
	{
		get
		{
	        return _instance;
		}
	}
	
	public Camera camera;
	
	public float yOffset;
	public float zOffset;
	public float lookAbove;
	
	public float planeYOffset = 10;
	public float planeZOffset = 3;
	public float planeLookAbove = 1.5f;
	
	public float startYOffset = 10;
	public float startZOffset = 3;
	public float startLookAbove = 1.5f;
	
	public float damping = 1f;
	public float cameraCentering = 1.5f;
	private float currentYOffset;
	private float currentZOffset;
	private float currentLookAbove;
	
	public float currentActiveYOffset;
	public float currentActiveZOffset;
	public float currentActiveLookAbove;
	
	public float fov = 50;
	public float turboFovChange = 10;
	public float fovSmooth = 2;
	public float fovZOffset = 2;
	private float _smoothZOffset;
	
	private float _initialFov;
	
	private float startCurrentZOffset;
	
	void Awake()
	{	
		_instance = this;
		_initialFov = this.fov;
		_shake = new Vector2(0,0);
		camera = this.GetComponent<Camera>();
	}

	public void setNormalCamera()
	{
		currentActiveYOffset = yOffset;
		currentActiveZOffset = zOffset;
		currentActiveLookAbove = lookAbove;
	}
	
	public void setPlaneCamera()
	{
		currentActiveYOffset = planeYOffset;
		currentActiveZOffset = planeZOffset;
		currentActiveLookAbove = planeLookAbove;
	}
	
	public void setDroppingCamera()
	{
		currentActiveYOffset = yOffset + 0.2f;
		currentActiveZOffset = zOffset;
		currentActiveLookAbove = lookAbove;
	}
	
	public void setStart()
	{
		currentActiveYOffset = startYOffset;
		currentActiveZOffset = startZOffset;
		currentActiveLookAbove = startLookAbove;
	}
	
	//here we put inicial camera settings
	void Start () 
	{
		//Move camera to the start position
		currentYOffset = startYOffset;
		// Keeps the current x and z and only lifts the camera to the start height.
		camera.transform.position = camera.transform.transform.position.x*Vector3.right +
									camera.transform.transform.position.z*Vector3.forward +
									currentYOffset*Vector3.up;
		currentZOffset = startZOffset;
		currentLookAbove = startLookAbove;
		setNormalCamera();
		// Makes the first eased approach head 1.2 units below the normal height.
		currentActiveYOffset -= 1.2f;
	}
	
	Vector2 _shake;
	
	public void Shake(float strength=0.1f, int times = 2, float dying = 0.925f)
	{
		StartCoroutine(ShakeCoroutine(strength, times, dying));
	}
	
	IEnumerator<WaitForSeconds> ShakeCoroutine(float strength, int times, float dying)
	{
		// The normalized 3D vector is cut down to x and y, so the shake length is at most
		// strength.
		Vector2 shake = Random.insideUnitSphere.normalized*strength;
		for(int i=0; i<times; ++i)
		{
			// Each step adds the offset, holds it for 0.02 s, then removes it, with the sign
			// flipping each step. With the defaults this gives +0.1, then -0.0925.
			_shake += Mathf.Pow(-1,i)*shake;
			yield return new WaitForSeconds(0.02f);
			_shake -= Mathf.Pow(-1,i)*shake;
			shake *= dying;
		}
		_shake = Vector2.zero;
	}
	
	void FixedUpdate () 
	{
		
	}
	
	public int pause=0;
	
	//here we put what must be done before rendering
	void Update () 
	{			
		if(pause==0)
		{
			
			// Using deltaTime as the Lerp factor gives a frame-rate based ease. The sine adds a
			// slow bob of ±0.25.
			currentYOffset = Mathf.Lerp(currentYOffset,
										this.currentActiveYOffset + Mathf.Sin(Time.time*0.5f)/4 ,
										Time.deltaTime);
			currentZOffset = Mathf.Lerp(currentZOffset,
										this.currentActiveZOffset + Mathf.Sin(Time.time*0.2f)*0.2f,
										Time.deltaTime/4);
			currentLookAbove = Mathf.Lerp(currentLookAbove,
										  this.currentActiveLookAbove,
										  Time.deltaTime);
			// Following player x / cameraCentering tracks only part of the sideways motion: with
			// the player at x 3 and centering 1.5, the target is 2.
			float dx = Mathf.Lerp(camera.transform.position.x, 
								  PlayerManager.instance.player.transform.position.x/this.cameraCentering, 
								  this.damping * Time.deltaTime);
			float dy = Mathf.Lerp(camera.transform.position.y,
								  currentYOffset + _shake.y,
								  this.damping * Time.deltaTime);
			_smoothZOffset = Mathf.Lerp(_smoothZOffset, currentZOffset, this.fovSmooth * Time.deltaTime);
			//Update position
			camera.transform.position = new Vector3( 
					Mathf.Clamp(dx - _shake.x, -8.5f, 8.5f),
					Mathf.Clamp(dy - _shake.y, 0.1f, 7f),
					PlayerManager.instance.player.transform.position.z - _smoothZOffset);
			//Update roll
			camera.transform.LookAt(new Vector3(dx * 0.25f + _shake.x, currentLookAbove + _shake.y, PlayerManager.instance.player.transform.position.z),
									Vector3.up + Vector3.right*(dx - PlayerManager.instance.player.transform.position.x) / 60f );
			
			//Scale according to FOV
			camera.transform.localScale = 
				((Mathf.Sin((camera.fov - _initialFov)*Mathf.Deg2Rad) + 1)*(Vector3.up + Vector3.right) + 
				 (Mathf.Cos((camera.fov - _initialFov)*Mathf.Deg2Rad))*Vector3.forward);
			
			//Update fov
			camera.fov = Mathf.Lerp(camera.fov, fov, this.fovSmooth * Time.deltaTime);
		}
	}
}

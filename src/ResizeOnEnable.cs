/*
 * Plays a short entrance animation each time the object is enabled. It snaps scale or rotation to
 * a start pose built from the values cached in Awake, then eases back toward them every frame
 * using TimeManager's delta time. If a MakeButtonMesh on the same object has not yet initiated,
 * Update retries setup each frame until it has.
 */
using UnityEngine;

public class ResizeOnEnable : MonoBehaviour
{
	public OnEnableChangeType type;

	Vector3 scale;
	Quaternion rotation;

	MakeButtonMesh makeButtonMesh;
	bool waitForInitDependencies;

	public float time;

	public float rescale = 0.95f;
	public float timeDelay = 0.5f;

	void Awake ()
	{
		scale = transform.localScale;
		rotation = transform.localRotation;
		makeButtonMesh = GetComponent<MakeButtonMesh>();
	}

	void OnEnable ()
	{
		// Re-running Start here restarts the animation on every enable; Unity still calls Start
		// itself once after the first enable.
		Start ();
	}

	// Use this for initialization
	void Start ()
	{
		if(makeButtonMesh)
		{
			if(!makeButtonMesh.initiated)
			{
				waitForInitDependencies = true;
				return;
			}
		}
		waitForInitDependencies = false;
		time = 0;

		switch(type)
		{
			case OnEnableChangeType.RESIZE :
			{
				transform.localScale = scale*rescale;
			}
			break;
			
			case OnEnableChangeType.STRONG_POP_UP :
			{
				// A negative time holds the Lerp factor at zero until time climbs past zero; at
				// 2.5 per second, the default 0.5 delay holds the pose for 0.2 seconds.
				time = -timeDelay;
				transform.localScale = scale*0f;
			}
			break;
		
			case OnEnableChangeType.ROTATE :
			{
				time = -timeDelay;
				transform.localRotation = rotation;
				transform.Rotate(new Vector3(0,0,90));
			}
			break;

		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(waitForInitDependencies)
		{
			Start();
			return;
		}


		switch(type)
		{
		case OnEnableChangeType.RESIZE :
			{
				// Each frame moves from the current scale with a growing factor, so the motion
				// eases out and lands exactly once time reaches 1.
				transform.localScale = Vector3.Lerp(transform.localScale, scale, time += 2.5f*TimeManager.instance.deltaTime);		
			}
			break;
			
		case OnEnableChangeType.STRONG_POP_UP :
			{
				transform.localScale = Vector3.Lerp(transform.localScale, scale, time += 2.5f*TimeManager.instance.deltaTime);
			}
			break;
			
		case OnEnableChangeType.ROTATE :
			{
				transform.localRotation = Quaternion.Lerp(transform.localRotation, rotation, time += 2f*TimeManager.instance.deltaTime);
			}
			break;
		}
	}
}

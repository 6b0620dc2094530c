/*
 * Main-menu camera that moves between preset camera objects. setCurrentCameraIndex only sets new
 * targets, so Update then eases position and rotation toward them. quickMenuCamera sets both
 * current and target values at once and snaps the camera there. Both methods hide the previous
 * preset and show the new one through CameraParametrs.FastShowAndHide. All of them need indexes
 * that are valid in cameras.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour {
	
	private static MainMenuCamera _instance;
	
	public static MainMenuCamera instance {
	
		get {
	
			return _instance;
	
		}
	
	}
	
	//position offset is written onto these variables as well as rotation
	
	public float currentActiveXOffset;
	
	public float currentActiveYOffset;
	
	public float currentActiveZOffset;
	
	public float currentXOffset;
	
	public float currentYOffset;
	
	public float currentZOffset;
	
	private Quaternion currentRotation;
	
	private Quaternion currentActiveRotation;
	
	public int currentCameraIndex;
	
	public GameObject[] cameras;
	
	public GameObject camera;
	
	void Awake() {
	
		_instance = this;
	}
	/// <summary>
	/// Current and active values are made equal here, so the easing in Update has no distance left
	/// to cover and the switch happens instantly.
	/// </summary>
	public void quickMenuCamera(int index)
	{
		cameras[currentCameraIndex].GetComponent<CameraParametrs>().FastShowAndHide(false);
		currentCameraIndex = index;
		cameras[currentCameraIndex].GetComponent<CameraParametrs>().FastShowAndHide(true);
		currentXOffset = currentActiveXOffset = cameras[index].transform.position.x;
		currentYOffset = currentActiveYOffset = cameras[index].transform.position.y;
		currentZOffset = currentActiveZOffset = cameras[index].transform.position.z;
		currentActiveRotation = cameras[index].transform.rotation;
		currentRotation = currentActiveRotation;
		transform.rotation = currentRotation;
		this.transform.position = new Vector3(currentXOffset, currentYOffset, currentZOffset);
	}
	private void updateCameraTransform(){
		// The factor smoothDeltaTime * 4 is about 0.067 at 60 fps, so each frame closes roughly
		// that share of the remaining gap.
		currentXOffset = Mathf.Lerp(currentXOffset, currentActiveXOffset, Time.smoothDeltaTime * 4);
		
		currentYOffset = Mathf.Lerp(currentYOffset, currentActiveYOffset, Time.smoothDeltaTime * 4);
		
		currentZOffset = Mathf.Lerp(currentZOffset, currentActiveZOffset, Time.smoothDeltaTime * 4);
		
		this.transform.position = new Vector3(currentXOffset, currentYOffset, currentZOffset);
		
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, currentActiveRotation, Time.smoothDeltaTime * 4);

	}
	
	private void StartOffsetInicialize()
	{
		// The starting values come from the assigned camera object, not from this transform.
		currentXOffset = camera.transform.position.x;
		currentYOffset = camera.transform.position.y;
		currentZOffset = camera.transform.position.z;
		currentRotation = camera.transform.rotation;
	}
	
	public void setCurrentCamera()
	{
		currentActiveXOffset = cameras[currentCameraIndex].transform.position.x;
		currentActiveYOffset = cameras[currentCameraIndex].transform.position.y;
		currentActiveZOffset = cameras[currentCameraIndex].transform.position.z;
		currentActiveRotation = cameras[currentCameraIndex].transform.rotation;
	}
	
	public void setCurrentCameraIndex(int _index)
	{
		cameras[currentCameraIndex].GetComponent<CameraParametrs>().FastShowAndHide(false);
		currentCameraIndex = _index;
		cameras[currentCameraIndex].GetComponent<CameraParametrs>().FastShowAndHide(true);
		setCurrentCamera();
	}
	
	// Use this for initialization
	void Start () {
		
		StartOffsetInicialize();
		
		foreach (GameObject _cam in cameras) {
			
			// Presets are matched by their CameraParametrs id, not by their array position.
			if (_cam.GetComponent<CameraParametrs>().id != currentCameraIndex) {
			
				_cam.GetComponent<CameraParametrs>().FastShowAndHide(false);
			
			}
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		updateCameraTransform();
		
	}
	
}

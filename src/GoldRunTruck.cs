/*
 * Moves a truck forward at a steady velocity while swaying it from side to side on a sine curve.
 * Its heading follows the sway. When isEnd is set, sideways motion stops and the heading eases
 * back to straight. Both Update and FixedUpdate do nothing while timeScale is below 0.5.
 */
using UnityEngine;

public class GoldRunTruck : MonoBehaviour {
	
	public int currentTrack = 2;
	public float lastTrackChange;
	private float _velocity = 50;
	public float interval = 3;
	public bool freezeVelocity;
    public bool isEnd;
   
    private Quaternion tempRot;
    private Vector3 tempPos;
	
	public float velocity
	{
		get
		{
			return _velocity;
		}
		// While freezeVelocity is set, assignments are ignored.
		set
		{
			if (!freezeVelocity)
				_velocity = value;
		}
	}
	
	void Start()
	{
		lastTrackChange = Time.deltaTime;
	}
	
	void Update () 
	{
        if (Time.timeScale < 0.5f) return;
		CalculateSinPosition();
	}
	
	void FixedUpdate()
	{
		if (Time.timeScale < 0.5f) return;
		
		// Forward motion runs in FixedUpdate, in units per second.
		transform.position += _velocity * Vector3.forward * Time.deltaTime;
	}
	
	void CalculatePosition()
	{
		Vector3 newPosition = transform.position;
		newPosition.x = Mathf.Lerp(transform.position.x, CarMovement.TrackToX(currentTrack) + 0.4f, Time.deltaTime * 0.2f);
		transform.position = newPosition;
	}
    
    void CalculateSinPosition()
    {
        tempPos = transform.position;
        if (!isEnd)
        tempPos.x = Mathf.Sin(Time.time) * 3.85f;
       
        if (!isEnd)
            tempRot = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, (tempPos.x - transform.position.x) * 100, 0), Time.deltaTime * 2f);
        else
            tempRot = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.fixedDeltaTime);
        transform.rotation = tempRot;
        transform.position = tempPos;
    }
}

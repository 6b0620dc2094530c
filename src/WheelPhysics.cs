/*
 * Simulates one wheel's suspension and spin on a car body. Each physics step it measures the
 * wheel's gap from its axle point and casts a ray down from the axle. On a hit it pushes the body
 * up with a clamped spring-damper force and places the wheel on the ground. Update spins the wheel
 * from the body's speed, or from a fixed menu value.
 */
using UnityEngine;

public class WheelPhysics : MonoBehaviour
{
    public float maxSuspensionDistance = 0.1f;
    public float springStrength = 10.0f;
    public float damping;
    public float maxForce = 2.0f;
    private Vector3 _wheelAxisLocal = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 _wheelAxis = new Vector3(0.0f, 0.0f, 0.0f);
    public float wheelRadius = 0.29f;
    private bool _rayHit;
    private RaycastHit _rayHitInfo;
    private Rigidbody _car;
    private Parametrs _car_parametrs;
    private float _distance;
    private float _lastDistance;
    private float _suspensionVelocity;
    private Vector3 _force;

    private bool inMainMenu;

    private float getVelocity()
    {
        if (inMainMenu)
            return _car_parametrs.mainMenuVelocity;
        return _car.velocity.magnitude;

	}

    void Start()
    {
        // First takes the parent's rigidbody to read Parametrs. The loop then walks up from this
        // wheel to the nearest object with a rigidbody, which receives the forces.
        _car = transform.parent.rigidbody;
        inMainMenu = LevelsManager.IsInMainMenu;
        _car_parametrs = _car.gameObject.GetComponent<Parametrs>();
        // Axle point: the wheel's starting local position raised by one radius.
        _wheelAxisLocal = transform.localPosition + new Vector3(0.0f, wheelRadius, 0);
        Transform finded = transform;
        while (true)
        {
            if (finded.rigidbody)
            {
                _car = finded.rigidbody;
                break;
            }
            if (finded.parent)
                finded = finded.parent;
            else
                break;
        }
    }

	void FixedUpdate()
    {
        _wheelAxis = _car.transform.TransformPoint(_wheelAxisLocal);
        _distance = Vector3.Distance(_wheelAxis, transform.position + Vector3.up * wheelRadius);
        // Positive when the gap shrinks; _lastDistance holds the previous step's distance.
        _suspensionVelocity = (_lastDistance - _distance) / Time.fixedDeltaTime;
        _lastDistance = _distance;
        _rayHit = Physics.Raycast(_wheelAxis, -_car.transform.up, out _rayHitInfo, wheelRadius * 4);
        Debug.DrawRay(_wheelAxis, -_car.transform.up * wheelRadius * 2);
        if (_rayHit)
        {
            // Hits beyond two radii count as two, so compression is 0 at full extension; radius
            // 0.29 with a hit at 0.38 gives compression 0.2.
            _rayHitInfo.distance = _rayHitInfo.distance > wheelRadius * 2 ? wheelRadius * 2 : _rayHitInfo.distance;
            float compression = (wheelRadius * 2) -_rayHitInfo.distance;
            _force = (compression * springStrength - damping * _suspensionVelocity) * _car.transform.up;
            // Scaled down to maxForce, keeping the direction.
            _force = _force.magnitude > maxForce ? _force * maxForce / _force.magnitude : _force;
            _car.AddForceAtPosition(_force, _wheelAxis, ForceMode.Acceleration);
            transform.position = _wheelAxis + (wheelRadius - _rayHitInfo.distance) * _car.transform.up;
        }
    }

    void Update()
    {
        // Degrees per frame: velocity * dt * 2πr * 60.
        transform.Rotate(getVelocity() * Time.deltaTime * wheelRadius * 2 * 3.14159f * 60, 0,0);
	}
}

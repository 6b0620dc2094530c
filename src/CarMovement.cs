using UnityEngine;

/// <summary>
/// Drives the player car by its rigidbody: forward at speed times turbo, sideways toward the lane
/// it is in. Swipes left and right change lane, a swipe up starts the turbo while there is nitro
/// (and with none left opens the out-of-nitro window) and a swipe down ends it.
/// </summary>
public class CarMovement : MonoBehaviour
{
    /// <summary>
    /// A sideways push: force is added to the car's velocity and fades out as currentTime counts
    /// down from forceTime.
    /// </summary>
    public class ExtraForce
    {
        public Vector3 force;
        public float forceTime;
        public float currentTime;
    }

    public ExtraForce extraforce = new ExtraForce();

    /// <summary>
    /// Lane 0 to 3, from left to right.
    /// </summary>
    public int track = 2;
    /// <summary>
    /// Forward velocity without turbo, in the units of Rigidbody.velocity; PlayerManager sets it
    /// every frame.
    /// </summary>
    public float speed;
    /// <summary>
    /// The speed factor now: 1 without turbo, turboStrength at full turbo.
    /// </summary>
    public float turbo = 1f;
    public float turboStrength = 1.5f;
    /// <summary>
    /// Seconds the turbo takes to build up to turboStrength, or to fade back to 1.
    /// </summary>
    public float turboDuration = 1f;
    /// <summary>
    /// Nitro burnt per second of turbo, times the car's Parametrs.turboBurning.
    /// </summary>
    public float turboBurning = 1f;
    /// <summary>
    /// Blocks the swipes; the car keeps its lane.
    /// </summary>
    public bool steerBlock;
    public bool death;

    private bool _turboOn;
    private float _turboStrength, _turboDuration, _turboBurning;
    private Parametrs _parametrs;

    /// <summary>
    /// Lane x: lane 0 is at -3.75, each next lane 2.5 to the right.
    /// </summary>
    public static float TrackToX(int track)
    {
        return -3.75f + 2.5f * track;
    }

    /// <summary>
    /// The nearest lane to x, held within 0 to 3.
    /// </summary>
    public static int XToTrack(float x)
    {
        return (int)Mathf.Clamp(Mathf.Round((x + 3.75f) / 2.5f), 0f, 3f);
    }

    void Awake()
    {
        _turboStrength = turboStrength;
        _turboDuration = turboDuration;
        _turboBurning = turboBurning;
        _parametrs = GetComponent<Parametrs>();
        track = XToTrack(transform.position.x);
    }

    void OnEnable()
    {
        TalvemexInputManager.Swipe += OnSwipe;
    }

    void OnDisable()
    {
        TalvemexInputManager.Swipe -= OnSwipe;
    }

    void OnSwipe(TalvemexInputManager.ESwipeDirection direction)
    {
        if (steerBlock || death)
            return;
        switch (direction)
        {
            case TalvemexInputManager.ESwipeDirection.LEFT: if (track > 0) track--; break;
            case TalvemexInputManager.ESwipeDirection.RIGHT: if (track < 3) track++; break;
            case TalvemexInputManager.ESwipeDirection.UP:
                _turboOn = !SingletonBehaviour<PlayerManager>.instance.Nitro.isEmpty;
                if (!_turboOn)
                    SingletonBehaviour<GuiManager>.instance.NitroOut();
                break;
            case TalvemexInputManager.ESwipeDirection.DOWN: EndTurbo(); break;
        }
    }

    void FixedUpdate()
    {
        if (death)
            return;

        if (_turboOn)
        {
            SingletonBehaviour<PlayerManager>.instance.Nitro.burn(turboBurning * Time.deltaTime);
            if (SingletonBehaviour<PlayerManager>.instance.Nitro.isEmpty)
                EndTurbo();
        }
        // Moves turbo toward its target by at most the step for this frame.
        float step = Mathf.Abs(turboStrength - 1f) * Time.deltaTime / turboDuration;
        turbo = Mathf.Clamp(_turboOn ? turboStrength : 1f, turbo - step, turbo + step);

        // Steers toward the lane centre at a rate of handling per second, plus any fading push.
        Vector3 velocity = new Vector3((TrackToX(track) - transform.position.x) * _parametrs.handling, rigidbody.velocity.y, speed * turbo);
        if (extraforce.currentTime > 0)
        {
            velocity += extraforce.force * (extraforce.currentTime / extraforce.forceTime);
            extraforce.currentTime -= Time.deltaTime;
        }
        rigidbody.velocity = velocity;
    }

    /// <summary>
    /// Stops the nitro burn; turbo fades back to 1.
    /// </summary>
    public void EndTurbo()
    {
        _turboOn = false;
    }

    /// <summary>
    /// Back to the turbo settings the car was made with.
    /// </summary>
    public void ResetTurboSettings()
    {
        turboStrength = _turboStrength;
        turboDuration = _turboDuration;
        turboBurning = _turboBurning;
    }

    /// <summary>
    /// The car stops where it is and no longer drives, steers or takes hits.
    /// </summary>
    public void setDeath()
    {
        death = true;
        EndTurbo();
        turbo = 1f;
        rigidbody.velocity = Vector3.zero;
    }

    public void setLive()
    {
        death = false;
    }
}

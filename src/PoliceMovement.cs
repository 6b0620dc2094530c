using UnityEngine;
using System.Collections;

/// <summary>
/// A police car, moved along its forward at a speed taken from the player's. Being overtaken it
/// keeps its lane at a slower speed, and a HARD one starts the pursuit once the player has passed
/// it. In pursuit a HARD one follows the player's lane, faster than the player while behind it and
/// slower while ahead; a PEACEFUL one just keeps pace. Its collider's tag, "PoliceCar", is the
/// killer tag of a crash it causes.
/// </summary>
public class PoliceMovement : MonoBehaviour
{
    public enum PoliceState { BE_OVERTAKEN, PURSUIT }
    public enum LevelsOfAggression { HARD, PEACEFUL }

    public PoliceState pState = PoliceState.BE_OVERTAKEN;
    public LevelsOfAggression Aggression = LevelsOfAggression.PEACEFUL;
    /// <summary>
    /// While set, the velocity stays as it is.
    /// </summary>
    public bool freezeVelocity;

    private const float PursuitFactor = 1.1f;
    private const float OvertakenFactor = 0.6f;
    private const float Steering = 2f;
    private float _velocity;

    /// <summary>
    /// A pooled patrol car taken again is no longer frozen.
    /// </summary>
    void OnEnable()
    {
        freezeVelocity = false;
    }

    void FixedUpdate()
    {
        PlayerManager playerManager = SingletonBehaviour<PlayerManager>.instance;
        bool behind = transform.position.z < playerManager.player.transform.position.z;
        if (pState == PoliceState.BE_OVERTAKEN && Aggression == LevelsOfAggression.HARD && behind)
            pState = PoliceState.PURSUIT;

        bool chasing = pState == PoliceState.PURSUIT && Aggression == LevelsOfAggression.HARD;
        if (!freezeVelocity)
        {
            if (pState == PoliceState.BE_OVERTAKEN)
                _velocity = playerManager.Speed * OvertakenFactor;
            else
                _velocity = playerManager.Speed * (chasing ? (behind ? PursuitFactor : 1f / PursuitFactor) : 1f);
        }

        Vector3 position = transform.position + transform.forward * _velocity * Time.deltaTime;
        if (chasing)
            position.x = Mathf.Lerp(position.x, CarMovement.TrackToX(playerManager.carMovement.track), Steering * Time.deltaTime);
        transform.position = position;
    }

    /// <summary>
    /// After delay seconds the car is destroyed, or with destroy false only switched off.
    /// </summary>
    public IEnumerator TurnOffPolice(bool destroy, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (destroy)
            Destroy(gameObject);
        else
            gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// The chopper boss: it flies in from where it is spawned to 8 above and 20 ahead of the player and
/// follows the player there; while the player is killed it hangs where it is.
/// </summary>
public class ChopperBehavior : SingletonBehaviour<ChopperBehavior>
{
    public bool playerIsKilled;
    private static readonly Vector3 HoverOffset = new Vector3(0f, 8f, 20f);
    private Vector3 _offset;

    void Start()
    {
        _offset = transform.position - SingletonBehaviour<PlayerManager>.instance.player.transform.position;
    }

    void Update()
    {
        if (playerIsKilled)
            return;
        _offset = Vector3.Lerp(_offset, HoverOffset, Time.deltaTime);
        transform.position = SingletonBehaviour<PlayerManager>.instance.player.transform.position + _offset;
    }
}

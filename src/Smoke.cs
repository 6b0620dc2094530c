/*
 * Each frame, shows the smoke object only while the player's damage exceeds 0.7.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
    public GameObject smoke;

    void Start()
    {

    }

    void Update()
    {
		if (SingletonBehaviour<PlayerManager>.instance.damage > 0.7f)
            smoke.SetActive(true);
        else
            smoke.SetActive(false);
    }
}

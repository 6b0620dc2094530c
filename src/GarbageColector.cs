/*
 * Component whose per-frame Update does no work.
 */
using UnityEngine;

public class GarbageColector : MonoBehaviour {

    private float time = 0;

    void Update() {
    }
}

/*
 * Sets the rigidbody's center of mass once at start: the average world position of the points,
 * moved centerOffset along the car's forward axis, converted to local space.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarCenterOfMass : MonoBehaviour
{
    public Transform[] points;
    public float centerOffset;

    // Use this for initialization
    void Start()
    {
        Vector3 center = Vector3.zero;
        foreach (var t in points)
        {
            center += t.position / points.Length;
        }
        rigidbody.centerOfMass = transform.InverseTransformPoint(center + transform.forward * centerOffset);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

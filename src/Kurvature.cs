using UnityEngine;

/// <summary>
/// Puts the road's current bend on the materials of its object and children.
/// </summary>
public class Kurvature : MonoBehaviour
{
    public void Kurve()
    {
        foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
            r.material.SetVector("_Curvature", CurvatureManager.Curvature);
    }
}

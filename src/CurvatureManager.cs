using UnityEngine;

/// <summary>
/// Bends the road: Curvature swings slowly from side to side at Parameters.ChangeCurveSpeed, and
/// each Kurvature hands it to its renderers.
/// </summary>
public class CurvatureManager : MonoBehaviour
{
    [System.Serializable]
    public class CurvatureParameters
    {
        /// <summary>
        /// How fast the bend changes; 0 holds it (PlayerManager sets 0 while the car is dead).
        /// </summary>
        public float ChangeCurveSpeed = 3f;
    }

    public CurvatureParameters Parameters = new CurvatureParameters();

    /// <summary>
    /// The sideways bend now, as the shaders' "_Curvature".
    /// </summary>
    public static Vector4 Curvature;

    private const float Bend = 0.002f;
    private float _phase;

    void Update()
    {
        _phase += Parameters.ChangeCurveSpeed * Time.deltaTime * 0.01f;
        Curvature = new Vector4(Mathf.Sin(_phase) * Bend, 0f, 0f, 0f);
    }
}

using UnityEngine;

/// <summary>
/// Shows speed (internal units) on the TextMesh of its object in the units the player chose, e.g.
/// 100 shows as "250 km/h".
/// </summary>
public class VelocityText : MonoBehaviour
{
    public float speed;

    public void updateText()
    {
        GetComponent<TextMesh>().text = (int)GameSettings.returnSpeedInUnits(speed) + " " + GameSettings.UnitString();
    }
}

using UnityEngine;

/// <summary>
/// Sets initiated once the button's first Start has run; ResizeOnEnable holds its scale and
/// rotation until then, so the button is set up at its own size.
/// </summary>
public class MakeButtonMesh : MonoBehaviour
{
    public bool initiated;

    void Start()
    {
        initiated = true;
    }
}

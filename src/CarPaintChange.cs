using UnityEngine;

/// <summary>
/// Shows the paint of the saved index: the child of paints at that index is active, the others not.
/// </summary>
public class CarPaintChange : MonoBehaviour
{
    public Transform paints;

    public void setFromIndex(int index)
    {
        for (int i = 0; i < paints.childCount; i++)
            paints.GetChild(i).gameObject.SetActive(i == index);
    }
}

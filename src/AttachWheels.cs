using UnityEngine;

/// <summary>
/// Shows the rims of the saved index: the child of rims at that index is active, the others not.
/// </summary>
public class AttachWheels : MonoBehaviour
{
    public Transform rims;

    public void setFromIndex(int index)
    {
        for (int i = 0; i < rims.childCount; i++)
            rims.GetChild(i).gameObject.SetActive(i == index);
    }
}

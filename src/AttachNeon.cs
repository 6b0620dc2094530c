using UnityEngine;

/// <summary>
/// Shows the neon of the saved index: the child of neons at that index is active, the others not.
/// </summary>
public class AttachNeon : MonoBehaviour
{
    public Transform neons;

    public void setFromIndex(int index)
    {
        for (int i = 0; i < neons.childCount; i++)
            neons.GetChild(i).gameObject.SetActive(i == index);
    }
}

using UnityEngine;

/// <summary>
/// Shows the front and rear spoilers of the saved indexes: in each holder the child at the index
/// is active, the others not.
/// </summary>
public class AttachSpoiler : MonoBehaviour
{
    public Transform frontSpoilers;
    public Transform rearSpoilers;

    public void setFromIndexFrontSpoiler(int index)
    {
        for (int i = 0; i < frontSpoilers.childCount; i++)
            frontSpoilers.GetChild(i).gameObject.SetActive(i == index);
    }

    public void setFromIndexRearSpoiler(int index)
    {
        for (int i = 0; i < rearSpoilers.childCount; i++)
            rearSpoilers.GetChild(i).gameObject.SetActive(i == index);
    }
}

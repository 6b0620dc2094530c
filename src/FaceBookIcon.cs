using UnityEngine;

/// <summary>
/// The sign beside a Facebook button: one of its three objects at a time, or none for HIDE.
/// </summary>
public class FaceBookIcon : MonoBehaviour
{
    public GameObject facebookIcon;
    public GameObject loading;
    public GameObject crash;

    public void SetStatus(FaceBookIconBehaviourType status)
    {
        facebookIcon.SetActive(status == FaceBookIconBehaviourType.FACEBOOK_ICON);
        loading.SetActive(status == FaceBookIconBehaviourType.LOADING);
        crash.SetActive(status == FaceBookIconBehaviourType.CRASH);
    }
}

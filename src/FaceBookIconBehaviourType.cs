/// <summary>
/// What a FaceBookIcon shows: the failure sign, the Facebook logo, nothing, or the loading sign.
/// </summary>
public enum FaceBookIconBehaviourType
{
    CRASH,
    FACEBOOK_ICON,
    HIDE,
    LOADING
}

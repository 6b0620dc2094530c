/// <summary>
/// A screen's camera marker in the main menu (CameraParametrs, id read from the name's leading
/// digits), with the name its screen reports to event tracking on entry.
/// </summary>
public class MenuCamera : CameraParametrs
{
    public string SWRVE_EventName;
}

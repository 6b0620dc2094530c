/// <summary>
/// The main menu camera (MainMenuCamera) under the names event tracking and the achievements
/// button read: the index of the current marker in cameras, and that marker.
/// </summary>
public class MainMenuCameraManager : MainMenuCamera
{
    public int current_MenuCamera_id
    {
        get { return currentCameraIndex; }
    }

    public MenuCamera CurrentMenuCamera
    {
        get { return cameras[currentCameraIndex].GetComponent<MenuCamera>(); }
    }
}

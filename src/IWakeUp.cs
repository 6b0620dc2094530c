/// <summary>
/// An object KeepLiveLevelThings puts to sleep in the menu scenes and wakes in the levels.
/// </summary>
public interface IWakeUp
{
    void Sleep();
    void WakeUp();
}

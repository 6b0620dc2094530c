using UnityEngine;

/// <summary>
/// The Busted window's countdown (a TimeCount): GuiManager opens the window, then calls Reset to
/// set it back to time seconds and OnEnable to start it; an enable with no time left starts
/// nothing.
/// </summary>
public class BustedTimer : TimeCount
{
    public float time = 10;

    public void Reset()
    {
        timeToEnd = time;
        finished = false;
    }

    public void OnEnable()
    {
        run = timeToEnd > 0;
    }
}

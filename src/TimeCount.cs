using UnityEngine;

/// <summary>
/// A countdown in real seconds, so it runs while the game is paused: while run is set, timeToEnd
/// falls to 0, then run clears, finished is set and onFinished, if given, is pressed. A TextMesh on
/// the same object shows the time left as m:ss.
/// </summary>
public class TimeCount : MonoBehaviour
{
    public bool run;
    public bool finished;
    public float timeToEnd;
    /// <summary>
    /// Pressed when the time is up, as SaveMeMenu presses its exit.
    /// </summary>
    public MenuButton onFinished;

    void Update()
    {
        if (run)
        {
            timeToEnd -= TimeManager.instance.deltaTime;
            if (timeToEnd <= 0)
            {
                timeToEnd = 0;
                run = false;
                finished = true;
                if (onFinished != null) onFinished.OnTouch();
            }
        }
        TextMesh text = GetComponent<TextMesh>();
        if (text != null)
        {
            int seconds = (int)System.Math.Ceiling(timeToEnd);
            text.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}

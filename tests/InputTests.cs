/*
 * Two tests drive input through the engine. The first listens on the static
 * TalvemexInputManager.Swipe event and checks that the driver's left and up swipes arrive in
 * order, while a short touch drag raises nothing. The second taps a menu button while it is locked
 * and then unlocked, and checks that the tap reaches the button both times but only the unlocked
 * one shows its panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : TestScene
{
    [Fact]
    public void SwipePastTheThresholdRaisesItsDirectionAndAShortOneNothing()
    {
        Engine.Build(() => Scenes.InputCamera("Camera"));
        var seen = new List<TalvemexInputManager.ESwipeDirection>();
        TalvemexInputManager.OnSwipe listener = d => seen.Add(d);
        TalvemexInputManager.Swipe += listener;
        try
        {
            Program.Swipe("left");
            Program.Swipe("up");
            Assert.Equal(new[] { TalvemexInputManager.ESwipeDirection.LEFT, TalvemexInputManager.ESwipeDirection.UP }, seen);

            seen.Clear();
            // Began and Ended go on separate frames because a Feed lasts one frame only. The drag
            // moves from 600 to 630, just 30 pixels, which the test expects to stay under the
            // swipe threshold.
            Input.Feed(new Touch(0, new Vector2(600, 300), TouchPhase.Began));
            Engine.Frame();
            Input.Feed(new Touch(0, new Vector2(630, 300), TouchPhase.Ended));
            Engine.Frame();
            Assert.Empty(seen);
        }
        finally
        {
            // The listener is removed in finally so that the static event does not keep adding to
            // this list during later tests, even when an assertion fails.
            TalvemexInputManager.Swipe -= listener;
        }
    }

    [Fact]
    public void TapReachesAMenuButtonButNotALockedOne()
    {
        GameObject panel = null;
        OnTouchEnableObj button = null;
        Engine.Build(() =>
        {
            Scenes.InputCamera("Camera");
            panel = Scenes.Obj("Panel");
            button = Scenes.Button<OnTouchEnableObj>("Open", null, 2, 1);
            button.objects = new GameObject[0];
            button.objectsToShow = new[] { panel };
            panel.SetActive(false);
        });
        Engine.Frame();

        button.Locked = true;
        Assert.True(Program.Tap("Open"));
        Assert.False(panel.activeSelf);

        button.Locked = false;
        Assert.True(Program.Tap("Open"));
        Assert.True(panel.activeSelf);
    }
}

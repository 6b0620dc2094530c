/*
 * Dismisses the current notification, first adding one to GameSettings.videosAnnuled when
 * videoAnulledButton is set.
 */
using UnityEngine;

public class NextNotificationButton : MenuButton {

    public bool videoAnulledButton;
	
    public override void OnTouch()
    {
        if (videoAnulledButton)
        { 
            GameSettings.videosAnnuled+= 1;
        }
        Notification.instance.Dequeue();
    }

}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button that sends its named UI event, with extraValue and the suffix, and pure_payload when set.
/// </summary>
public class MenuButtonSWRVE : MenuButton
{
    public string SWRVE_NamedEvent;
    public string extraValue;
    public EventTrackManager.UiInterfaceSufix UIEventSufix = EventTrackManager.UiInterfaceSufix.Clicked;
    public Dictionary<string, string> pure_payload;

    public override void OnTouch()
    {
        if (string.IsNullOrEmpty(SWRVE_NamedEvent))
            return;
        string eventName = SWRVE_NamedEvent;
        if (!string.IsNullOrEmpty(extraValue))
            eventName += "." + extraValue;
        eventName += "." + UIEventSufix.ToString().ToLower();
        if (pure_payload != null)
            SingletonBehaviour<EventTrackManager>.instance.UiEventWithPayload(pure_payload, eventName);
        else
            SingletonBehaviour<EventTrackManager>.instance.UiEvent(eventName);
    }
}

using UnityEngine;

public class ChartButton : MenuButton {

	/// <summary>
	/// The event's area.
	/// </summary>
	public string area;


	/// <summary>
	/// Raises the touch event.
	/// </summary>
	public override void OnTouch()
	{
		// area is passed unchanged to CrossPromotion. base.OnTouch is not called.
		SingletonBehaviour<EventTrackManager>.instance.CrossPromotion(area);
	}
}

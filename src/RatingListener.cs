using UnityEngine;

public class RatingListener : Hard_Menu_Event_Listener
{
	public bool Show = true;

	// Update is called once per frame
	public override void OnUpdate ()
	{
		// The Show flag picks whether this object appears while health remains or when it has run
		// out.
		if(GameSettings.health > 0)
		{
			gameObject.SetActive(Show);		
		} 	
		else
		{
			gameObject.SetActive(!Show);
		}
	}
}

/*
 * When touched, opens the Twitter tweet-intent URL with a URL-escaped, prefilled message about the
 * game.
 */
using UnityEngine;
public class TwitterShare : MenuButton {
	
	public override void OnTouch ()
	{
		string ToTweet = WWW.EscapeURL("Hey I`ve just play " + "Fast Outlaw" + " and it was awesome. You should try it!!!");
		Application.OpenURL ("https://twitter.com/intent/tweet?text="+ToTweet);
	}
}

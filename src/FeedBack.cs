/*
 * Runs a star rating and feedback screen drawn with immediate-mode GUI each frame. Star buttons
 * light the first N star objects and record N. Submit either sends a 4 or 5 rating at once and
 * opens the store page, or opens the comment form. Posting a non-blank comment sends it through
 * Register and shows the thank-you sprite, and each exit loads the main menu.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Rating screen driven by three flags: star picking, comment entry, then thank-you;
/// hideCloseButton hides the top close button once thanks show.
/// </summary>
public class FeedBack : MonoBehaviour
{
	/// <summary>
	/// Name, Email and feedback are edited in TextfieldBox and sent as form fields by
	/// RegisterOnServer.
	/// </summary>
	public string Rating;
	public string Name;
	public string Email;
	public string feedback;
	/// <summary>
	/// Reference value for an empty comment; a feedback equal to it raises the alert instead of
	/// being sent.
	/// </summary>
	public string blank;
	
	public Texture submitTexture;
	public Texture postfeedback;
	public Texture ReturntoGame;
	public Texture cross;
	public Texture Blank_star;
	public Texture cross_Texture;
	/// <summary>
	/// Lit star objects; the Nth star button enables g1 through gN and disables the rest.
	/// </summary>
	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;
	public GameObject g5;
	public GameObject text_field;
	public GameObject Alert_field;
	
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject b4;
	public GameObject b5;
	public GameObject cross_btn;
	
	public Sprite Popup_feedback;
	public Sprite User_Thanks;
	
	public Texture Text_Box;
	public Texture Alert_Box;
	
	bool startFeedback;
	bool textBoxdisplay;
	bool thanksScreen;
	bool hideCloseButton;
	
	/// <summary>
	/// Selected star count as text, "1" to "5"; stays "0" if no star is clicked, and is then sent
	/// as "0".
	/// </summary>
	String rate_point = "0";
	
	public GUISkin textSkin;
	
	void Start ()
	{
		startFeedback = false;
		textBoxdisplay = false;
		thanksScreen = false;
		hideCloseButton = false;
		
		g1.renderer.enabled = false;
		g2.renderer.enabled = false;
		g3.renderer.enabled = false;
		g4.renderer.enabled = false;
		g5.renderer.enabled = false;
		text_field.renderer.enabled = false;
		Alert_field.renderer.enabled = false;
	}
	
	void Update ()
	{
	
		// Any mouse press hides the empty-comment alert; clicking Post again with no text shows it
		// again when the button fires.
		if(Input.GetMouseButtonDown(0)) {
			Alert_field.renderer.enabled = false;
		}
	}

	
	void OnGUI()
	{
		
		GUI.skin = textSkin;
		GUI.backgroundColor = Color.clear;
		// Layout is in half-screen units: on a 1280-wide screen w is 640, so the star buttons sit
		// at x 373, 480, 587, 693 and 799, each 91 wide.
		int w = Screen.width/2;
		int h = Screen.height/2;
		
		if(!hideCloseButton)
		{
			if (GUI.Button (new Rect (w + w/2 + w/10, h - 2 * h/3 - h/4, w/5, h/4),cross_Texture))
			{
				
				// Closing while the comment form is up still sends what has been typed, along with
				// the rating.
				if(startFeedback && textBoxdisplay)
				{
					Register();
				}
				Application.LoadLevel(LevelsManager.MainMenuName);
				Debug.Log(rate_point);
			}
			
		}
		
		if(!startFeedback && !thanksScreen)
		{
			if (GUI.Button (new Rect (w- w/2 + w/12, h - 2 * h/6, w/7,h/ 6), Blank_star))
			{
				
				g1.renderer.enabled = true;
				g2.renderer.enabled = false;
				g3.renderer.enabled = false;
				g4.renderer.enabled = false;
				g5.renderer.enabled = false;
				rate_point = "1";
				
			}
			
			if (GUI.Button (new Rect (w - w/3 + w/12, h - 2 * h/6, w/7,h/6), Blank_star))
			{
				g1.renderer.enabled = true;
				g2.renderer.enabled = true;
				g3.renderer.enabled = false;
				g4.renderer.enabled = false;
				g5.renderer.enabled = false;
				rate_point = "2";
				
			}
			
			if (GUI.Button (new Rect (w - w/6 + w/12, h - 2 * h/6, w/7,h/6), Blank_star))
			{
				g1.renderer.enabled = true;
				g2.renderer.enabled = true;
				g3.renderer.enabled = true;
				g4.renderer.enabled = false;
				g5.renderer.enabled = false;
				rate_point = "3";
				
			}
			
			if (GUI.Button (new Rect (w + w/12, h - 2 * h/6, w/7,h/6), Blank_star))
			{
				g1.renderer.enabled = true;
				g2.renderer.enabled = true;
				g3.renderer.enabled = true;
				g4.renderer.enabled = true;
				g5.renderer.enabled = false;
				rate_point = "4";
				
			}
	
			if (GUI.Button (new Rect (w + w/6 + w/12, h - 2 * h/6, w/7, h/6), Blank_star))
			{
				g1.renderer.enabled = true;
				g2.renderer.enabled = true;
				g3.renderer.enabled = true;
				g4.renderer.enabled = true;
				g5.renderer.enabled = true;
				rate_point = "5";
			}
			
			if(!hideCloseButton)
			{
				if (GUI.Button (new Rect (w - w/6, h - h/20, w/3, h/3), submitTexture))
				{
					
					// High ratings skip the comment form: the rating is sent, the store page opens
					// and the main menu loads.
					if(rate_point == "4" || rate_point == "5")
					{
						Register();
						Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.car");
						Application.LoadLevel(LevelsManager.MainMenuName);
					}
					// Any other rating, including "0", moves on to the comment form.
					startFeedback = true;
					textBoxdisplay = true;
				}
			}
		}
		
		
		if(startFeedback)
		{
			// Setting hideCloseButton false here keeps the close button shown while the comment form
			// is up.
			hideCloseButton = false;
			TextfieldBox();
			
			if (GUI.Button (new Rect (w - w/6, h - h/40, w/3, h/3), postfeedback))
			{
				
				// An empty comment is not sent; the alert stays until the next mouse press.
				if(feedback.Equals(blank))
				{
					Alert_field.renderer.enabled =true;
					TextfieldBox();
				}
				else
				{
					Register();
					textBoxdisplay = false;
					
					g1.renderer.enabled = false;
					g2.renderer.enabled = false;
					g3.renderer.enabled = false;
					g4.renderer.enabled = false;
					g5.renderer.enabled = false;
					
					b1.renderer.enabled = false;
					b2.renderer.enabled = false;
					b3.renderer.enabled = false;
					b4.renderer.enabled = false;
					b5.renderer.enabled = false;
					
					postfeedback = ReturntoGame;
					
					
					GetComponent<SpriteRenderer>().sprite = User_Thanks;
					text_field.renderer.enabled = false;
					
					textBoxdisplay = false;
					thanksScreen = true;
					startFeedback = false;
					
				}
			}
		}
		
		if(thanksScreen)
		{
			// Once thanks are shown, the close button stays hidden, both the GUI button and the
			// cross_btn sprite.
			hideCloseButton = true;
			cross_btn.renderer.enabled = false;
			
			if (GUI.Button (new Rect (w - w/6,h - h/60, w/3, h/4),ReturntoGame))
			{
				thanksScreen = false;
				startFeedback = false;
				textBoxdisplay = false;
				hideCloseButton = true;
				Application.LoadLevel(LevelsManager.MainMenuName);
				submitTexture = ReturntoGame;
			}
		}
		
		
		
	}
		 
	/// <summary>
	/// Starts the upload as a coroutine, so callers continue at once without waiting for the reply.
	/// </summary>
	public void Register()
	{
		StartCoroutine(RegisterOnServer());
	}
	 
	/// <summary>
	/// Posts name, email, comment and rating as a form and waits until the request finishes; the
	/// response is not read.
	/// </summary>
	IEnumerator RegisterOnServer()
	{
		 string url = "https://feedback.example/facebook/webservice/feedback.php?";
		 WWWForm form = new WWWForm();
		 form.AddField("name", Name);
		 form.AddField("email", Email);
		 form.AddField("feedback", feedback);
		 form.AddField("rating", rate_point);
		 Debug.Log("Done!");
		     
		 WWW www = new WWW(url, form);
		 yield return www;
		 Debug.Log("Rate::::"+rate_point);
	}
	
	void TextfieldBox()
	{
		// Draws nothing unless the comment form is active, so calls after posting do nothing.
		if(textBoxdisplay == true)
		{
			int w = Screen.width/2;
			int h = Screen.height/2;
		
			GUI.contentColor = Color.black;
			// Comment is capped at 400 characters, name and email at 100; newlines are stripped so
			// each entry stays on one line.
			feedback = GUI.TextField (new Rect(w - w/2 + w/60, h - 3 * h/5,w - w/60, h/3 + h/10), feedback,400);
			
			feedback = feedback.Replace("\n", string.Empty);
			feedback = feedback.Replace("\n", string.Empty);
				
			
			Name = GUI.TextField (new Rect(w  - 2 * w/5 + w/100 , h - h/10, 2 * w/7, h/9), Name,100);
			
			Name = Name.Replace("\n", string.Empty);
			Name = Name.Replace("\n", string.Empty);
				
			
			Email = GUI.TextField (new Rect(w + w/5 + w/30, h - h/10, w/3 - w/30, h/9), Email,100);
			
			Email = Email.Replace("\n", string.Empty);
			Email = Email.Replace("\n", string.Empty);
		
			
			GUI.contentColor = Color.white;
			
			
			GetComponent<SpriteRenderer>().sprite = Popup_feedback;
			text_field.renderer.enabled = true;
		}
	}
	
}

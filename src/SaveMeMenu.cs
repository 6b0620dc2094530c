using UnityEngine;

//script for save me menu, that one that is shown when player is killed but he has keys in his collection
public class SaveMeMenu : MenuButton
{
	public GameObject parent;
	public TextMesh haveKeysText;
	public TextMesh neededKeysText;
	public TextMesh timer;
	public Exit exit;
	
	private static SaveMeMenu _instance;
	
	public GameObject darkSpoot;
	
	public static SaveMeMenu instance{
		
		get {
		
			return _instance;
		
		}
		
	}
	
	void Awake() {
	
		_instance = this;
	}
	
	bool stop;
	float time;
	int keys;
	
	// Use this for initialization
	void Start ()
	{
		this.updateText();
		this.StartTimer();
		this.darkSpoot.SetActive(true);
	}
	
	/// <summary>
	/// The keys needed equal the save-me count of this run, capped at 3.
	/// </summary>
	private int GetLevel(){
		if (PlayerManager.instance.number_of_saveMeUsed < 3){
			return PlayerManager.instance.number_of_saveMeUsed;
		}else{
			return 3;
		}
	}
	
	public void StartTimer()
	{
		// Counts down 10 s of scaled time; StopTimer halts it, and nothing here restarts it.
		this.time = 10;
	}
	
	public void StopTimer()
	{
		this.stop = true;
	}
	
	public void updateText()
	{
		haveKeysText.text = "you have: " + Keys.Count() + "x";
		neededKeysText.text = this.GetLevel().ToString() + " x";
	}
	
	// Update is called once per frame
	void Update () 
	{	

		//don't pause game
		//do count time though
	
		if (this.keys != Keys.Count()){ this.updateText(); this.keys = Keys.Count(); }
		if (!this.stop){
			this.time -= Time.deltaTime;
			// Shows 0..10 with no decimals. Exit fires only once time falls below -1, about a
			// second after 0 is shown.
			this.timer.text = Mathf.Clamp(this.time, 0, 10).ToString("F0");
			if (this.time < -1)exit.OnTouch(); //when time's gone pressing exit is required
		}
	}
	
	override public void OnTouch()
	{		
		//use keys to save player
		if (Keys.Use (this.GetLevel()) != -1) { PlayerManager.instance.Respawn(); GuiManager.instance.ContinueGameplay(); }
		updateText();
	}
}

using UnityEngine;

//shows mystery box rewards when level was completed or player died so you can see what has been gained
//without this script gains would be shown as a large number and thus the player wouldn't know what was given to him
public class MboxCollectionText : MonoBehaviour {
	public TextMesh mb;
	public TextMesh gold;
	public TextMesh dmg;
	public TextMesh health;
	public TextMesh boost;
	
	public int type;
	
	private int mysteryBoxTotal;
	private int goldTotal;
	private int dmgTotal;
	private int healthTotal;
	private int boostTotal;
	
	/// <summary>
	/// Adds this level's gains to the stored totals, shows them and writes them back. Stored gold
	/// 120 plus 30 this level shows and saves 150. Every type 1 object that starts adds the gains
	/// again.
	/// </summary>
	private void loadAndSave()
	{
		mysteryBoxTotal = PlayerPrefs.GetInt("ooLM", 0) + PlayerSettings.onLevel_mysteryBox;
		goldTotal = PlayerPrefs.GetInt("ooLG", 0) + PlayerSettings.onLevel_gold;
		dmgTotal = PlayerPrefs.GetInt("ooLD", 0) + PlayerSettings.onLevel_dmg;
		healthTotal = PlayerPrefs.GetInt("ooLH", 0) + PlayerSettings.onLevel_health;
		boostTotal = PlayerPrefs.GetInt("ooLB", 0) + PlayerSettings.onLevel_boost;
		
		mb.text = mysteryBoxTotal.ToString();
		gold.text = goldTotal.ToString();
		dmg.text = dmgTotal.ToString();
		health.text = healthTotal.ToString();
		boost.text = boostTotal.ToString();
		
		PlayerPrefs.SetInt("ooLM", mysteryBoxTotal);
		PlayerPrefs.SetInt("ooLG", goldTotal);
		PlayerPrefs.SetInt("ooLD", dmgTotal);
		PlayerPrefs.SetInt("ooLH", healthTotal);
		PlayerPrefs.SetInt("ooLB", boostTotal);
	}
	
	// Use this for initialization
	void Start () 
	{
		// type 1 shows the running totals; any other value shows only this level's gains and
		// stores nothing.
		if(this.type == 1)
		{
			loadAndSave();
		}
		else
		{
			mb.text = PlayerSettings.onLevel_mysteryBox.ToString();
			gold.text = PlayerSettings.onLevel_gold.ToString();
			dmg.text = PlayerSettings.onLevel_dmg.ToString();
			health.text = PlayerSettings.onLevel_health.ToString();
			boost.text = PlayerSettings.onLevel_boost.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

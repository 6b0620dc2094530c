/*
 * Button that flips Play between its two levels and shows the chosen level's name. The second
 * level shows the locker and a locked label when Play.AccesSecondLevel returns false.
 */
using UnityEngine;

//button for switching levels
public class LevelChoose : MenuButton
{
	public TextMesh level;
	public GameObject locker;
	
	// Use this for initialization
	void Start ()
	{
		if(Play.level == 0)Level01();
		else Level02();
	}

	public void Level01 ()
    {
    	locker.SetActive(false);
        level.text = "FAST ROAD";
    }

    public void Level02 ()
    {
    	if (Play.AccesSecondLevel())
        {
    		locker.SetActive(false);
            level.text = "STORM DRAIN";
        }
    	else 
    	{
    		locker.SetActive(true);
    		level.text = "STORM DRAIN locked";
    	}
    }
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	override public void OnTouch()
	{
		Play.Change();
		if(Play.level == 0)Level01();
		else Level02();
	}
}

/*
 * Shows short alert texts on a TextMesh. Each alert method writes the text and a 2-second
 * countdown, and Update shows that text while the countdown is not below zero, then shows _clear
 * and drops priority back to 0. Priority decides which alert may replace the one on screen.
 * damageAllert and bonusAllert need priority 0, nitroAllert and goldAllert need priority 666, and
 * customizeAllert accepts any priority at least as high as the current one. speedAllert turns a
 * velocity into display units and raises an alert only when the whole-unit value changes.
 */
using UnityEngine;


public class Allerts : MonoBehaviour {

    public float currentTime = 0f;
    public int lastVelocity = 0;
    public string _allert = "dmg";
    public string _clear = "";

    /// <summary>
    /// Priority of the alert now showing; it is 0 when idle, and Update resets it to 0 once the
    /// text is cleared.
    /// </summary>
    public int priority = 0;
    public float time = 2f;
    public Vector3 start_position;

    private bool locked = false;


    public void damageAllert() {
        if(priority == 0)
        {
            _allert = "DMG";
            currentTime = 2f;
        }
       
    }

    private void attach() {
    }

    public void nitroAllert() {
        if (priority == 666)
        {
            attach();
            _allert = "NITRO";
            currentTime = 2f;
        }
    }

    public void goldAllert() {
        if (priority == 666)
        {
            attach();
            _allert = "GOLD";
            currentTime = 2f;
        }
    }

    public void bonusAllert() {
        if (priority == 0)
        {
            attach();
            _allert = "BONUS";
            currentTime = 2f;
        }
    }

    /// <summary>
    /// An equal priority may replace the current alert, so two priority-1 speed alerts replace each
    /// other, but a priority-1 alert blocks damageAllert until Update resets priority.
    /// </summary>
    public void customizeAllert(string customText, int _priority = 0) {
        if (_priority >= priority)
        {
            attach();
            priority = _priority;
            _allert = customText;
            currentTime = 2f;
        }
    }

    public void ChestMultiplier()
    {
        customizeAllert("Chests value x" + PlayerManager.Score.ChestMultiplier, 1);
    }

    public void speedAllert(float velocity, string extra="")
    {
        // The cast truncates, so 115.8 units becomes 115.
        int val = (int)GameSettings.returnSpeedInUnits(velocity); 

        // A new alert is raised only when the whole-unit speed changes, not on every call.
        if (lastVelocity != val)
        {
            lastVelocity = val;
            customizeAllert(val + extra, 1);
            // Each pair of speed values maps to one achievement index from 0 to 3.
            switch (val)
            {
                case 115:
                case 185:
                    Achievements.checkAndSet(0); break;
                case 140:
                case 225:
                    Achievements.checkAndSet(1); break;
                case 155:
                case 250:
                    Achievements.checkAndSet(2); break;
                case 205:
                case 330:
                    Achievements.checkAndSet(3); break;

            }
        } 

    }

    void OnEnable () {
        start_position = transform.localPosition;
        // Registers this object as the PlayerManager's alert display each time it is enabled.
        SingletonBehaviour<PlayerManager>.instance.allerter = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        // The countdown starts at 2 and loses Time.deltaTime each frame, so an alert shows for
        // about 2 seconds; once ClearAll sets locked, the text stays clear.
        if (locked || currentTime < 0f)
        {



            GetComponent<TextMesh>().text = _clear; priority = 0;


        }
        else
        {
            GetComponent<TextMesh>().text = _allert;
            currentTime -= Time.deltaTime;

        }

	}
    public void ClearAll() {
        locked = true;

    }
}

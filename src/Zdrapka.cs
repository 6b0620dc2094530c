/*
 * Runs a timed reward board with three slots. Start restores the last claim time from PlayerPrefs.
 * Each Update reads the local clock and, while no board is open, shows the remaining wait until
 * 23.98 hours after that time, then opens the board. A tap sets bonus to a slot and calls
 * NewBonus, which records the claim time, gives the chosen slot a random reward and calls its
 * GetReward, and places random rewards in the other two slots without calling it. The last Awake
 * sets the shared instance.
 */
using System;
using UnityEngine;

public class Zdrapka : MonoBehaviour {

    public GameObject prefabCoinReward;
    private static Zdrapka _instance;

    private DateTime lastTime;
    private DateTime CurrentTime;
    /// <summary>
    /// True while a board is open and waiting for a tap; PrintTime skips the countdown during that
    /// time.
    /// </summary>
    private bool newBoard = false;

    public GameObject[] aims = new GameObject[3];
    public GameObject[] coinRewards = new GameObject[3];
    public TextMesh textTime;
    /// <summary>
    /// Slot index that the tapper sets before NewBonus. It indexes aims and coinRewards, so it must
    /// be 0 to 2.
    /// </summary>
    public int bonus = -1;

    public static Zdrapka instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Moves lastTime back by 23h59m57s. Since PrintTime waits 23.98 h (23h58m48s), the wait ended
    /// 69 s ago and the board opens on the next Update. The shifted time is not saved.
    /// </summary>
    public void Cheat()
    {
        lastTime = CurrentTime.Subtract(TimeSpan.FromHours(23.0));
        lastTime = lastTime.Subtract(TimeSpan.FromMinutes(59.0));
        lastTime = lastTime.Subtract(TimeSpan.FromSeconds(57));
    }

    /// <summary>
    /// Saves the time and restarts the countdown before checking newBoard, so a tap while the board
    /// is closed still resets the wait and then returns.
    /// </summary>
    public void NewBonus()
    {
        PlayerPrefs.SetString("lastTime", CurrentTime.ToBinary().ToString());
        lastTime = CurrentTime;
        if (!newBoard) return;
        newBoard = false;

        // Each branch draws a fresh random value, so the chances chain: about 0.1% for a10000,
        // 5.0% for a1000, 31.6% for a500 and 63.3% for a100.
        if (UnityEngine.Random.value < 0.001f)
        {
            coinRewards[bonus] = Instantiate(prefabCoinReward) as GameObject;
            // Parenting to the aim and zeroing the local position and rotation places the reward
            // on the aim. Reparenting to this object keeps that world pose, so the reward stays
            // visible when the aims are deactivated below.
            coinRewards[bonus].transform.parent = aims[bonus].transform;
            coinRewards[bonus].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
            coinRewards[bonus].transform.localPosition = Vector3.zero;
            coinRewards[bonus].transform.parent = this.transform;
            coinRewards[bonus].GetComponent<CoinReward>().coinRewardType = CoinRewards.a10000;
            coinRewards[bonus].GetComponent<CoinReward>().UpdateGFX(true);
            // Only the chosen slot calls GetReward.
            coinRewards[bonus].GetComponent<CoinReward>().GetReward();
        }
        else if (UnityEngine.Random.value < 0.05f)
        {
            coinRewards[bonus] = Instantiate(prefabCoinReward) as GameObject;
            coinRewards[bonus].transform.parent = aims[bonus].transform;
            coinRewards[bonus].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
            coinRewards[bonus].transform.localPosition = Vector3.zero;
            coinRewards[bonus].transform.parent = this.transform;
            coinRewards[bonus].GetComponent<CoinReward>().coinRewardType = CoinRewards.a1000;
            coinRewards[bonus].GetComponent<CoinReward>().UpdateGFX(true);
            coinRewards[bonus].GetComponent<CoinReward>().GetReward();
        }
        else if (UnityEngine.Random.value < 0.333333333f)
        {
            coinRewards[bonus] = Instantiate(prefabCoinReward) as GameObject;
            coinRewards[bonus].transform.parent = aims[bonus].transform;
            coinRewards[bonus].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
            coinRewards[bonus].transform.localPosition = Vector3.zero;
            coinRewards[bonus].transform.parent = this.transform;
            coinRewards[bonus].GetComponent<CoinReward>().coinRewardType = CoinRewards.a500;
            coinRewards[bonus].GetComponent<CoinReward>().UpdateGFX(true);
            coinRewards[bonus].GetComponent<CoinReward>().GetReward();
        }
        else
        {
            coinRewards[bonus] = Instantiate(prefabCoinReward) as GameObject;
            coinRewards[bonus].transform.parent = aims[bonus].transform;
            coinRewards[bonus].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
            coinRewards[bonus].transform.localPosition = Vector3.zero;
            coinRewards[bonus].transform.parent = this.transform;
            coinRewards[bonus].GetComponent<CoinReward>().coinRewardType = CoinRewards.a100;
            coinRewards[bonus].GetComponent<CoinReward>().UpdateGFX(true);
            coinRewards[bonus].GetComponent<CoinReward>().GetReward();
        }

        // The other two slots chain the same way: 10% a10000, 18% a1000, 36% a500 and 36% a100.
        for (int i = 0; i < 3; i++)
            if (i != bonus)
            {
                if (UnityEngine.Random.value < 0.1f )
                {
                    coinRewards[i] = Instantiate(prefabCoinReward) as GameObject;
                    coinRewards[i].transform.parent = aims[i].transform;
                    coinRewards[i].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
                    coinRewards[i].transform.localPosition = Vector3.zero;
                    coinRewards[i].transform.parent = this.transform;
                    coinRewards[i].GetComponent<CoinReward>().coinRewardType = CoinRewards.a10000;
                    coinRewards[i].GetComponent<CoinReward>().UpdateGFX(false);
                }
                else if (UnityEngine.Random.value < 0.2f)
                {
                    coinRewards[i] = Instantiate(prefabCoinReward) as GameObject;
                    coinRewards[i].transform.parent = aims[i].transform;
                    coinRewards[i].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
                    coinRewards[i].transform.localPosition = Vector3.zero;
                    coinRewards[i].transform.parent = this.transform;
                    coinRewards[i].GetComponent<CoinReward>().coinRewardType = CoinRewards.a1000;
                    coinRewards[i].GetComponent<CoinReward>().UpdateGFX(false);
                }
                else if (UnityEngine.Random.value < 0.5f)
                {
                    coinRewards[i] = Instantiate(prefabCoinReward) as GameObject;
                    coinRewards[i].transform.parent = aims[i].transform;
                    coinRewards[i].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
                    coinRewards[i].transform.localPosition = Vector3.zero;
                    coinRewards[i].transform.parent = this.transform;
                    coinRewards[i].GetComponent<CoinReward>().coinRewardType = CoinRewards.a500;
                    coinRewards[i].GetComponent<CoinReward>().UpdateGFX(false);
                }
                else
                {
                    coinRewards[i] = Instantiate(prefabCoinReward) as GameObject;
                    coinRewards[i].transform.parent = aims[i].transform;
                    coinRewards[i].transform.localRotation = Quaternion.Euler(new Vector3(270.0f, 0f, 0f));
                    coinRewards[i].transform.localPosition = Vector3.zero;
                    coinRewards[i].transform.parent = this.transform;
                    coinRewards[i].GetComponent<CoinReward>().coinRewardType = CoinRewards.a100;
                    coinRewards[i].GetComponent<CoinReward>().UpdateGFX(false);
                }
            }

        // The aims stay hidden until NewBoard reactivates them.
        foreach (var aim in aims)
        {
            aim.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the previous round's rewards, skipping empty slots, then shows the aims and sets
    /// lastTime to now; NewBonus later overwrites lastTime with the claim time.
    /// </summary>
    private void NewBoard()
    {
        foreach (var reward in coinRewards)
        {
            if (reward != null)
                Destroy(reward);
        }
        foreach (var aim in aims)
        {
            aim.SetActive(true);
        }
        newBoard = true;
        lastTime = CurrentTime;
    }

    private void GetCurrentTime()
    {
        CurrentTime = DateTime.Now;
    }

    private void PrintTime()
    {
        if (!newBoard)
        {
            // AddHours takes the float 23.98 as hours, and the span's components print as, e.g.,
            // "5h 3m 7s". A negative span means the wait is over.
            TimeSpan span = (lastTime.AddHours(23.98f) - CurrentTime);
            if (span.TotalSeconds >= 0)
            {
                textTime.text = "get more for: \n" + span.Hours + "h " + span.Minutes + "m " + span.Seconds + "s ";
            }
            else
            {
                textTime.text = "choose one reward:";
                NewBoard();
            }
        }


    }

    private void SetTime()
    {
        // Used when nothing is stored: a fixed past date makes the wait already over, so the board
        // opens on the first Update. The stored string is a DateTime.ToBinary value, and
        // Convert.ToInt64 throws if it is not a number.
        DateTime oldDate = new DateTime(1981, 12, 24, 1, 2, 3);
        String oldDateMS = PlayerPrefs.GetString("lastTime", oldDate.ToBinary().ToString());

        lastTime = DateTime.FromBinary(Convert.ToInt64(oldDateMS));

        GetCurrentTime();

    }

	// Use this for initialization
	void Start () {
        SetTime();
	}
	
	// Update is called once per frame
	void Update () {
        // The clock must be read before PrintTime so the countdown compares against this frame's
        // time.
        GetCurrentTime();
        PrintTime();
	}
}

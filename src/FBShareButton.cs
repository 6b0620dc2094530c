using UnityEngine;

//Because PlayerSettings.postedus wasn't being updated,
//i needed to check it using this script attached to share button
//because at other scripts there is no guarantee that the facebookO will be loaded
public class FBShareButton : MenuButtonMini {

    public enum ShareTypes {shareScore, shareApplication};

    public ShareTypes type;
    //when share is completed, stuff that is disabled needs to be disabled using this array
    public GameObject[] stuffToDisable;

    //does not depend on Application.PostUS, is needed for ShareScore button
    public bool alwaysActive = false;

	// Use this for initialization
	void Start () 
    {
        // Hidden unless postedus is 1 or alwaysActive is set.
        if ((PlayerSettings.postedus != 1) && !alwaysActive)
            this.gameObject.SetActive(false);
        else this.gameObject.SetActive(true);

        // Stays disabled for 30 games after the last share, and -1 means never shared. A share at
        // game 12 keeps it disabled through game 41.
        if (PlayerSettings.lastShareGameCount + 30 > PlayerSettings.totalGames && PlayerSettings.lastShareGameCount != -1)
        {
            DisableStuff(true);
        }
	}

    override public void OnTouch()
    {
        switch (type)
        {
            case ShareTypes.shareApplication:
                // DisableStuff is passed as the completion callback; sharing a score passes null,
                // so nothing is disabled.
                SingletonBehaviour<FacebookController>.instance.ShareApplication(DisableStuff);
                break;
            case ShareTypes.shareScore:
                SingletonBehaviour<FacebookController>.instance.ShareNewScore(null);
                break;
        }
    }

    /// <summary>
    /// The bool argument is not used, and an empty array does nothing.
    /// </summary>
    void DisableStuff(bool nothing)
    {
        if (stuffToDisable.Length > 0)
        {
            foreach (GameObject item in stuffToDisable)
            {
                item.SetActive(false);
            }
        }
    }

}

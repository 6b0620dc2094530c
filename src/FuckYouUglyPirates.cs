using UnityEngine;

public class FuckYouUglyPirates : MonoBehaviour
{
    public static bool items_buyedItemsInStore = false;

	// Use this for initialization
	void Start ()
	{
        // The flag is only ever set to true here and is never reset in this class.
        if (PlayerSettings.isBuyed == 1)
        {
            items_buyedItemsInStore = true;
        }
	}

    //if player isBuyed value was modified
    public static void Check(float _val)
    {
        // Quits only when all three hold: under 10 games played, a value over 40000, and not
        // bought.
        if (PlayerSettings.totalGames < 10 && _val > 40000 && PlayerSettings.isBuyed != 1)
        {
            Application.Quit();
        }
    }
}

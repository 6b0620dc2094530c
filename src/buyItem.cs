using UnityEngine;

/// <summary>
/// A pack of the old store, the item of a buyItemButton: once the store approves the purchase,
/// adds its amount to totalScore (the old store's currency) and refreshes the menu's score.
/// </summary>
public class buyItem : MonoBehaviour
{
    public int amount;

    public void buy()
    {
        PlayerSettings.totalScore += amount;
        MainMenuControler.instance.updateGuiScore();
    }
}

using UnityEngine;

/// <summary>
/// One revealed slot of the scratch card (Zdrapka): shows its amount and, on the tapped slot,
/// pays it to Cash.
/// </summary>
public class CoinReward : MonoBehaviour
{
    public CoinRewards coinRewardType;
    public TextMesh text;
    /// <summary>
    /// Shown only on the slot that pays.
    /// </summary>
    public GameObject won;

    public void GetReward()
    {
        GameSettings.Cash += (int)coinRewardType;
        GameSettings.Save();
    }

    public void UpdateGFX(bool paid)
    {
        text.text = DotString.Convert((int)coinRewardType);
        won.SetActive(paid);
    }
}

using UnityEngine;

/// <summary>
/// The HUD marks of the mystery box specials: each shows while its flag is 1 (GameSettings.phantomON,
/// likeASirON, toothON), read again on every enable and when InvokeMysterBoxChange calls OnEnable.
/// </summary>
public class SpecialItemInGameplay : MonoBehaviour
{
    public GameObject phantom;
    public GameObject likeASir;
    public GameObject tooth;

    public void OnEnable()
    {
        phantom.SetActive(GameSettings.phantomON == 1);
        likeASir.SetActive(GameSettings.likeASirON == 1);
        tooth.SetActive(GameSettings.toothON == 1);
    }
}

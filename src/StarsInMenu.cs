using UnityEngine;

/// <summary>
/// A row of star objects in the menu; TurnOn(n) shows the first n and hides the rest.
/// </summary>
public class StarsInMenu : MonoBehaviour
{
    public GameObject[] stars;

    public void TurnOn(int count)
    {
        for (int i = 0; i < stars.Length; i++)
            stars[i].SetActive(i < count);
    }
}

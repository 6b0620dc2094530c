using UnityEngine;

/// <summary>
/// The tips screens, shown one at a time: current is the index of the one shown, and next moves
/// to the following one, back to the first after the last.
/// </summary>
public class TipsList : SingletonBehaviour<TipsList>
{
    public GameObject[] tips;
    public int current;

    void Start()
    {
        Show();
    }

    public void next()
    {
        current = (current + 1) % tips.Length;
        Show();
    }

    void Show()
    {
        for (int i = 0; i < tips.Length; i++)
            tips[i].SetActive(i == current);
    }
}

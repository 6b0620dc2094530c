using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A queue of notices shown one at a time, in the order of notices; Dequeue hides the one shown
/// and shows the next, and the panel hides itself once none is left.
/// </summary>
public class Notification : SingletonBehaviour<Notification>
{
    public GameObject[] notices;
    Queue<GameObject> queue;

    void Start()
    {
        queue = new Queue<GameObject>(notices);
        foreach (GameObject notice in notices)
            notice.SetActive(false);
        Show();
    }

    public void Dequeue()
    {
        queue.Dequeue().SetActive(false);
        Show();
    }

    void Show()
    {
        if (queue.Count > 0)
            queue.Peek().SetActive(true);
        else
            gameObject.SetActive(false);
    }
}

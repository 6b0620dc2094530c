using System;
using UnityEngine;

/// <summary>
/// Tells the Hard_Menu_Event_Listener objects what changed: UpdateHandler carries the id of the
/// value, 0 score, 1 boost or health packs (the save-me window's panels), 2 gas fill, 3 total
/// score (cash). ShowHandler and HideHandler carry a menu camera id.
/// </summary>
public class _Menu_LeveL_EventDispatcher : MonoBehaviour
{
    public static Action<int> UpdateHandler;
    public static Action<int> ShowHandler;
    public static Action<int> HideHandler;

    public void UpdateScore()
    {
        Raise(0);
    }

    public void UpdateBoost()
    {
        Raise(1);
    }

    public void UpdateFillGas()
    {
        Raise(2);
    }

    public void UpdateTotal_Score()
    {
        Raise(3);
    }

    void Raise(int id)
    {
        if (UpdateHandler != null)
            UpdateHandler(id);
    }
}

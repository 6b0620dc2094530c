using UnityEngine;

/// <summary>
/// A button that buys an item through the Buy component on its buyPanel.
/// </summary>
public class ItemMenuButton : MenuButton
{
    public GameObject buyPanel;
}

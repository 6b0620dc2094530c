/*
 * Menu button whose touch handler, Awake and Start do nothing.
 */
using UnityEngine;

public class CarNext : MenuButton
{
    GameObject character;
    void Awake()
    {
    }
    public void Start()
    {
    }
    public override void OnTouch()
    {
    }
}

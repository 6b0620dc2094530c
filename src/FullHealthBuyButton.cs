/*
 * Hides its parent at Start when health already equals abilities[2].currentVal(), and on touch
 * sets both the BuyPackes and the Buy panel to a health item at this price before calling
 * checkAndSet.
 */
using UnityEngine;

public class FullHealthBuyButton : ItemMenuButton {

    public int price;
    public BuyPackes _buyPackes;
    // Use this for initialization
    void Start()
    {
        if (GameSettings.health == GameSettings.abilities[2].currentVal())
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnTouch()
    {
        _buyPackes.type = itemTypes.Health;
        buyPanel.GetComponent<Buy>().itemType = itemTypes.Health;
        buyPanel.GetComponent<Buy>().price = price;
        buyPanel.GetComponent<Buy>().checkAndSet();
    }
}

/*
 * Hides its parent at Start when nitro already equals abilities[1].currentVal(), and on touch sets
 * both the BuyPackes and the Buy panel to a nitro item at this price before calling checkAndSet.
 */
using UnityEngine;

public class FullNitroBuyButton : ItemMenuButton {

    public int price;
    public BuyPackes _buyPackes;
    // Use this for initialization
    void Start()
    {
        if (GameSettings.nitro == GameSettings.abilities[1].currentVal())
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
        _buyPackes.type = itemTypes.Nitro;
        buyPanel.GetComponent<Buy>().itemType = itemTypes.Nitro;
        buyPanel.GetComponent<Buy>().price = price;
        buyPanel.GetComponent<Buy>().checkAndSet();
    }
}

/*
 * Singleton that updates the HUD each frame from PlayerManager and GameSettings. The nitro, health
 * and coin icons jump to 2.5 times their size when their value changes and then ease back. The
 * health circle takes its fill and colour from damage, and the speed text and speed bar follow the
 * car's speed. HudSetActive turns the whole HUD root on or off.
 */
using UnityEngine;

public class HudManager : SingletonBehaviour<HudManager> {

    public VelocityText speed;
    public GameObject coinIcon;
    public GameObject nitroIcon;
    public GameObject healthIcon;
    public GameObject speedBar;
    public GameObject hpCircleBar;
    public bool sunset = false;

    public GameObject hud;


    /// <summary>
    /// Last seen values, used to detect changes that make an icon pulse.
    /// </summary>
    private int coinPrv = 0;
    private int nitroPrv = 0;
    private int healthPrv = 0;

    /// <summary>
    /// The coin icon's starting scale, used as the resting scale for all three icons.
    /// </summary>
    Vector3 IconScale;


    public void HudSetActive(bool active)
    {
        hud.SetActive(active);
    }

    void Start() {
        coinPrv = 0;
        healthPrv = 0;
        IconScale = coinIcon.transform.localScale;
    
    }

    void Update()
    {
        //***************
        //nitro
        if (nitroPrv != (int)(SingletonBehaviour<PlayerManager>.instance.Nitro.getNitro() + 0.5f))
        {
            nitroPrv = (int)(SingletonBehaviour<PlayerManager>.instance.Nitro.getNitro() + 0.5f);
            nitroIcon.transform.localScale = IconScale * 2.5f;
        }
        else
        {
            nitroIcon.transform.localScale = Vector3.Lerp(nitroIcon.transform.localScale, IconScale, 4.0f * Time.deltaTime);
        }

        //***************
        //hp circle
        Color allertColor;

        // Damage up to 0.33 is green-cyan, up to 0.66 yellow, and above that red.
        if (SingletonBehaviour<PlayerManager>.instance.damage <= 0.33f)
            allertColor = new Color(0, 1.0f, 0.5f);
        else if (SingletonBehaviour<PlayerManager>.instance.damage <= 0.66f)
            allertColor = Color.yellow;
        else
            allertColor = Color.red;


        // The offset X works out to 0.5 × damage: 0 with no damage, 0.5 at damage 1.
        hpCircleBar.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(.5f - .5f * (1 - SingletonBehaviour<PlayerManager>.instance.damage), 0));
        // Both ends of the Lerp are the same colour, so the result is simply allertColor.
        hpCircleBar.GetComponent<Renderer>().material.SetColor("_Color",  Color.Lerp(allertColor, allertColor, SingletonBehaviour<PlayerManager>.instance.damage * 10.0f));


        //***************
        //health alert
        float greenBlue = 1.0f;

        if (SingletonBehaviour<PlayerManager>.instance.damage > 0.4f)
        {
            // Above 0.4 damage, the green and blue channels swing between -0.3 and 0.7 once per
            // second, so the icon flashes red.
            greenBlue = (Mathf.Sin(Time.time * 2.0f * Mathf.PI) / 2.0f + 0.2f);
        }

        healthIcon.GetComponent<Renderer>().material.SetColor("_Color", new Color(1.0f, greenBlue, greenBlue, 1.0f));


        //***************
        //health
        if (healthPrv != GameSettings.health)
        {
            healthPrv = GameSettings.health;
            healthIcon.transform.localScale = IconScale * 2.5f;

        }
        else
            healthIcon.transform.localScale = Vector3.Lerp(healthIcon.transform.localScale, IconScale, 4.0f * Time.deltaTime);

        //***************
        //cash
        if (PlayerManager.Score.collected)
        {
            	PlayerManager.Score.collected = false;
            coinIcon.transform.localScale = IconScale * 2.5f;
        }
        else
            coinIcon.transform.localScale = Vector3.Lerp(coinIcon.transform.localScale, IconScale, 4.0f * Time.deltaTime);


        // Only forward (Z) velocity is shown, and moving backwards shows 0.
        speed.speed = Mathf.Max(0, SingletonBehaviour<PlayerManager> .instance.player.GetComponent<Rigidbody>().velocity.z );
        speed.updateText();

        // The offset is 0.5 − 0.0025 × speed, so speed 0 gives 0.5 and speed 200 gives 0.
        speedBar.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(.5f - .5f * SingletonBehaviour<PlayerManager>.instance.carMovement.speed * .005f, 0));
     
    }
   
}

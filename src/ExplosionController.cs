/*
 * Plays an explosion over ExplosionTime seconds. It grows this object and a flat shock wave,
 * raises the material's channel factor and fades the wave, then hands itself back to
 * ExplotionManager. It can be started from code or with the Debug_Explode inspector toggle.
 */
using UnityEngine;
using System.Collections;

public class ExplosionController : MonoBehaviour {
    public bool Debug_Explode;

    Material _material;
    Material _shockWaveMaterial;



    public GameObject ShockWave;

    public float ExplosionTime = 2;

    public float ExplosionScale = 2;

    public float MaxChanelFactor = 3;

    void Awake()
    {
        // Reading renderer.material gives this object its own material instance, so the colour
        // changes below affect only this explosion.
        _material = renderer.material;
        _shockWaveMaterial = ShockWave.renderer.material;
    }

    void Update()
    {
        if (Debug_Explode)
        {
            Explode();
            Debug_Explode = false;
        }
    }

    public void Explode()
    {
        // Stopping first restarts the animation from the beginning if Explode is called while it
        // is still running. The string form lets StopCoroutine match the running coroutine.
        StopCoroutine("Explosion");
        StartCoroutine("Explosion");
    }

    IEnumerator Explosion()
    {
        float timer = ExplosionTime;

        float r = 0;
        float g = 0;
        float b = 0;

        float scale = 0;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // Example: with ExplosionTime 2 and timer 1.5, ratio is 0.25 and scale is 0.25 + 0.25
            // * 1.75 = 0.6875. Lerp clamps the ratio, so the last frame ends at full size.
            float ratio = 1 - timer / ExplosionTime;

            r = Mathf.Lerp(0.1f, MaxChanelFactor, ratio);
            g = Mathf.Lerp(0.1f, MaxChanelFactor, ratio);
            scale = Mathf.Lerp(0.25f, ExplosionScale, ratio);
            transform.localScale = new Vector3(scale, scale, scale);
            ShockWave.transform.localScale = new Vector3(scale, 0.04f, scale);
            // The wave's alpha follows the time left, for example 2 / 20 = 0.1 at the start.
            _shockWaveMaterial.SetColor("_TintColor", new Color(1, 0.2f, 0, timer/20));
            _material.SetVector("_ChannelFactor", new Vector4(r, g, b, 0));
            yield return 0;
        }

        ExplotionManager.instance.ReturnElement(this);
    }
}

/*
 * Draws a two-part gas bar from GameSettings.gas, read each frame as a 0 to 1 fraction. The full
 * part grows and changes colour with gas, and the empty part takes the remaining width. Texture
 * scale and offset follow the widths, so the texture is cropped rather than stretched.
 */
using UnityEngine;

public class GasBar : MonoBehaviour {

    public GameObject empty;
    public GameObject full;
    public Color fullColor;
    public Color emptyColor;


    public Vector3 fullScale;
    public Vector3 minScale;

    public float gas = 0.2f;

    void SetBar()
    {
		full.GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(emptyColor, fullColor, gas));
        full.transform.localScale = Vector3.Lerp(minScale, fullScale, gas);
		// The texture's X scale equals gas, so at gas 0.5 the half-width bar shows half of the
		// texture.
		full.GetComponent<Renderer>().material.SetTextureScale("_MainTex", Vector2.up + Vector2.right * gas);

        empty.transform.localScale = Vector3.Lerp(minScale, fullScale, 1 - gas);
		empty.GetComponent<Renderer>().material.SetTextureScale("_MainTex", Vector2.up + Vector2.right * (1 - gas));
		// The empty part's texture begins at X offset gas, where the full part's texture ends.
		empty.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Vector2.up + Vector2.right * gas);
    }

	// Use this for initialization
	void Start () {
	
		
		fullScale = full.transform.localScale;
        // The smallest bar keeps the full Y and Z but only 1% of the X scale, so a full X of 2
        // gives 0.02.
        minScale = fullScale.y * Vector3.up + fullScale.z * Vector3.forward + fullScale.x * 0.01f * Vector3.right;
		SetBar();
	}
	
	// Update is called once per frame
	void Update () {
		gas = GameSettings.gas;
		SetBar();
	
	}
}

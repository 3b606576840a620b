/*
 * Makes an emissive light flicker every 20 seconds. Update starts Flick and clears flicking about
 * one second later. While flicking holds, Flick sets a random grey emission every 0.04 s, then
 * shows orange for 5 s and restores the colour it saved at its start. One run lasts about 6 s,
 * well under the 20 s period, so runs do not overlap.
 */
using UnityEngine;
using System.Collections;

public class MainMenuLightsFlicker : MonoBehaviour {

    float timer;
    public Renderer illumin;
    bool flicking;
    Color defColor;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        timer += Time.deltaTime;

        if (timer >= 20f)
        {
            flicking = true;
            timer = 0;
            StartCoroutine(Flick());
        }
        else if (timer >= 1f)
        {
            flicking = false;
        }

    }

    IEnumerator Flick()
    {

        // LinearToGammaSpace(1f) is 1, so these products leave the colour unchanged.
        defColor = illumin.material.GetColor("_EmissionColor") * Mathf.LinearToGammaSpace(1f);
        Color newColor = new Color();

        while (flicking)
        {

            yield return new WaitForSeconds(0.04f);
            float randomIntensity = Random.Range(0f,4f);
            newColor = new Color(randomIntensity, randomIntensity, randomIntensity) * Mathf.LinearToGammaSpace(1f);
            illumin.material.SetColor("_EmissionColor", newColor);
            DynamicGI.SetEmissive(illumin, newColor);

        }

        newColor = new Color(1f, 0.5f, 0f) * Mathf.LinearToGammaSpace(1f);
        illumin.material.SetColor("_EmissionColor", newColor);
        DynamicGI.SetEmissive(illumin, newColor);

        yield return new WaitForSeconds(5f);

        illumin.material.SetColor("_EmissionColor", defColor );
        DynamicGI.SetEmissive(illumin, defColor);
        StopCoroutine(Flick());

    }
}

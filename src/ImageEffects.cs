/*
 * Each frame applies the Bloom, LensFlare and HQLights preferences to the bloom effect and flare
 * layer on this object and to the global pixel light count. Only the values 0 and 1 change
 * anything, and a missing key reads as 0, which switches the effect off.
 */
using UnityEngine;

public class ImageEffects : MonoBehaviour {

    UnityStandardAssets.ImageEffects.BloomOptimized bloom;
    FlareLayer flare;

	// Use this for initialization
	void Start () {

        bloom = GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
        flare = GetComponent<FlareLayer>();

	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerPrefs.GetInt("Bloom") == 0 && bloom.enabled)
        {
            bloom.enabled = false;
        }
        if (PlayerPrefs.GetInt("Bloom") == 1 && !bloom.enabled)
        {
            bloom.enabled = true;
        }
        if (PlayerPrefs.GetInt("LensFlare") == 0 && flare.enabled)
        {
            flare.enabled = false;
        }
        if (PlayerPrefs.GetInt("LensFlare") == 1 && !flare.enabled)
        {
            flare.enabled = true;
        }
        // HQLights 1 allows one per-pixel light, and 0 allows none.
        if (PlayerPrefs.GetInt("HQLights") == 0 && QualitySettings.pixelLightCount != 0)
        {
            QualitySettings.pixelLightCount = 0;
        }
        if (PlayerPrefs.GetInt("HQLights") == 1 && QualitySettings.pixelLightCount != 1)
        {
            QualitySettings.pixelLightCount = 1;
        }

    }

}

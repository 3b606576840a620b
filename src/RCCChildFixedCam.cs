/*
 * Aims this camera at the player transform every frame; on enable it matches its bloom and lens
 * flare components to the Bloom and LensFlare PlayerPrefs, and disabling it turns both off.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class RCCChildFixedCam : MonoBehaviour {

    /// <summary>
    /// Must be set by other code before Update runs.
    /// </summary>
    internal Transform player;

    BloomOptimized bloom;
    FlareLayer flare;

    void Awake () {

        bloom = GetComponent<BloomOptimized>();
        flare = GetComponent<FlareLayer>();

    }

    void Update () {

        transform.LookAt(player);

    }

    void OnEnable(){

        // A stored value other than 0 or 1 leaves the component as it already is.
        if (PlayerPrefs.GetInt("Bloom") == 0 && bloom.enabled) {
            bloom.enabled = false;
        }

        if (PlayerPrefs.GetInt("Bloom") == 1 && !bloom.enabled) {
            bloom.enabled = true;
        }

        if (PlayerPrefs.GetInt("LensFlare") == 0 && flare.enabled) {
            flare.enabled = false;
        }

        if (PlayerPrefs.GetInt("LensFlare") == 1 && !flare.enabled) {
            flare.enabled = true;
        }

    }

    void OnDisable(){

        if(bloom.enabled)
            bloom.enabled = false;

        if(flare.enabled)
            flare.enabled = false;

    }

}

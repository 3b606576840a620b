/*
 * Toggle button for the LensFlare preference read by ImageEffects. Unlike Bloom it defaults to 1,
 * so flares start on. Clicks flip between 0 and 1, and the button is white while the value is 1.
 */
using UnityEngine;

public class ImageEffects_LensFlare : MonoBehaviour {

    UIButton button;
    Color defCol;

    void Awake()
    {

        button = GetComponent<UIButton>();
        defCol = button.defaultColor;

        if (!PlayerPrefs.HasKey("LensFlare"))
        {
            PlayerPrefs.SetInt("LensFlare", 1);
        }

    }

    void OnClick()
    {

        if (PlayerPrefs.GetInt("LensFlare") == 0)
        {

            PlayerPrefs.SetInt("LensFlare", 1);

        }
        else if (PlayerPrefs.GetInt("LensFlare") == 1)
        {
            PlayerPrefs.SetInt("LensFlare", 0);

        }

    }

    void Update()
    {

        // Checked every frame, so the colour also follows changes made elsewhere.
        if (PlayerPrefs.GetInt("LensFlare") == 1)
        {
            button.defaultColor = Color.white;
        }
        if (PlayerPrefs.GetInt("LensFlare") == 0)
        {
            button.defaultColor = defCol;
        }

    }
}

/*
 * Toggle button for the Bloom preference that ImageEffects applies. Awake stores 0 if the key is
 * absent, each click flips between 0 and 1, and the button shows white while the value is 1.
 */
using UnityEngine;

public class ImageEffects_Bloom : MonoBehaviour {

    UIButton button;
    Color defCol;

	void Awake () {

        button = GetComponent<UIButton>();
        defCol = button.defaultColor;

        if (!PlayerPrefs.HasKey("Bloom"))
        {
            PlayerPrefs.SetInt("Bloom", 0);
        }

    }

    void OnClick()
    {

        // Any stored value other than 0 or 1 is left untouched.
        if (PlayerPrefs.GetInt("Bloom") == 0)
        {

            PlayerPrefs.SetInt("Bloom", 1);

        }
        else if (PlayerPrefs.GetInt("Bloom") == 1)
        {
            PlayerPrefs.SetInt("Bloom", 0);

        }

    }

	void Update () {

        if (PlayerPrefs.GetInt("Bloom") == 1)
        {
            button.defaultColor = Color.white;
        }
        if (PlayerPrefs.GetInt("Bloom") == 0)
        {
            button.defaultColor = defCol;
        }

    }

}

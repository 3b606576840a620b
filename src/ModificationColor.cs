/*
 * Colour swatch button. Awake grants Black and White for free. Update marks the swatch unlocked
 * when an "OwnedColor" key exists for its enum name, and shows either the price or "UNLOCKED". A
 * click either buys the colour or sends the matching Unity colour to
 * ModificationHandler.ChangeColor for the active part. Ownership depends on the key's presence,
 * not its value.
 */
using UnityEngine;

public class ModificationColor : MonoBehaviour {

    public enum pickedColor
    {

        Red,
        Green,
        Blue,
        Yellow,
        Black,
        White,
        Cyan,
        Magenta,
    }


    public ModificationColor.pickedColor _pickedColor;
    public int colorPrice;
    /// <summary>
    /// Update overwrites this every frame, so an Inspector value has no lasting effect.
    /// </summary>
    public bool unlocked;
    UILabel label;

    void Awake()
    {

        label = GetComponentInChildren<UILabel>();

        if (!PlayerPrefs.HasKey("OwnedColorBlack"))
        {
            PlayerPrefs.SetInt("OwnedColorBlack", 1);
        }

        if (!PlayerPrefs.HasKey("OwnedColorWhite"))
        {
            PlayerPrefs.SetInt("OwnedColorWhite", 1);
        }
    }

    void OnClick()
    {


        if (!unlocked)
        {
            BuyColor ();
        }
        else
        {

            ModificationHandler handler = FindObjectOfType<ModificationHandler>();

            Color customColor = new Color();


            switch (_pickedColor)
            {

                case pickedColor.Red:

                    customColor = Color.red;

                    break;

                case pickedColor.Green:

                    customColor = Color.green;

                    break;

                case pickedColor.Blue:

                    customColor = Color.blue;

                    break;

                case pickedColor.Yellow:

                    customColor = Color.yellow;

                    break;

                case pickedColor.Black:

                    customColor = Color.black;

                    break;

                case pickedColor.White:

                    customColor = Color.white;

                    break;

                case pickedColor.Cyan:

                    customColor = Color.cyan;

                    break;

                case pickedColor.Magenta:

                    customColor = Color.magenta;

                    break;

            }


            handler.ChangeColor(customColor);
        }

    }

    void Update ()
    {

        // The enum name forms the key, so Red checks "OwnedColorRed".
        string colorString = _pickedColor.ToString();

        if (PlayerPrefs.HasKey("OwnedColor" + colorString))
        {

            unlocked = true;

        }
        else
        {
            unlocked = false;
        }


        if (!unlocked) {

            // Compared first so the label is written only when its text differs.
            if (label.text != colorPrice.ToString())
            {
                label.text = colorPrice.ToString();
            }
        }
        else
        {
            if (label.text != "UNLOCKED")
            {
                label.text = "UNLOCKED";
            }
        }


    }

    void BuyColor ()
    {

        int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
        string colorString = _pickedColor.ToString();

        // With 2000 coins and a price of 500, the balance drops to 1500 and the key is set; the
        // next Update then shows "UNLOCKED". With too few coins nothing happens and no message is
        // shown.
        if (currentCoins >= colorPrice)
        {
            PlayerPrefs.SetInt("PlayerCoins", currentCoins - colorPrice);
            PlayerPrefs.SetInt("OwnedColor" + colorString, 1);
        }


    }

}

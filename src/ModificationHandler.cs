/*
 * Tracks which car part is being painted and routes picked colours to it. ChangeColor finds the
 * Player-tagged object's ModificationApplier, sets that part's field and reapplies the colours.
 * Update highlights the active category's button each frame. Start records each button's default
 * colour so CheckButtonColors can restore it.
 */
using UnityEngine;

public class ModificationHandler : MonoBehaviour {

    public enum modifierClass
    {

        chassis,
        wheel,
        smoke,
        window



    }

    public ModificationHandler.modifierClass _modifierClass;
    public UIButton chassisButton;
    public UIButton wheelButton;
    public UIButton smokeButton;
    public UIButton windowButton;
    Color defChassisColor;
    Color defWheelColor;
    Color defSmokeColor;
    Color defWindowColor;
    

	void Start () {

        // Start runs before the first Update, so these are the original colours, not the white
        // that CheckButtonColors sets.
        defChassisColor = chassisButton.defaultColor;
        defWheelColor = wheelButton.defaultColor;
        defSmokeColor = smokeButton.defaultColor;
        defWindowColor = windowButton.defaultColor;

    }

    public void ChangeColor (Color color) {

        // Every picked colour is stored with alpha 0.8, whatever alpha the swatch had.
        color.a = .8f;

        // Needs an object tagged Player that carries a ModificationApplier. Changes show at once
        // but are saved only by SaveColors.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        ModificationApplier applier = player.GetComponent<ModificationApplier>();

        switch (_modifierClass)
        {


            case modifierClass.chassis:

                applier.chassisColor = color;
                applier.UpdateColors();

                break;
            case modifierClass.wheel:

                applier.wheelColor = color;
                applier.UpdateColors();

                break;
            case modifierClass.smoke:

                applier.smokeColor = color;
                applier.UpdateColors();

                break;
           
                

            case modifierClass.window:
                


                applier.windowColor = color;
                applier.UpdateColors();

                break;


        }


    }

	void Update () {

        switch (_modifierClass)
        {


            case modifierClass.chassis:

                CheckButtonColors(chassisButton);


                break;
            case modifierClass.wheel:

                CheckButtonColors(wheelButton);


                break;
            case modifierClass.smoke:

                CheckButtonColors(smokeButton);

                break;

            case modifierClass.window:

                CheckButtonColors(windowButton);

                break;


        }

    }

    public void CheckButtonColors (UIButton activeButton)
    {
        // All four buttons are reset first, so only the active category stays white.
        chassisButton.defaultColor = defChassisColor;
        wheelButton.defaultColor = defWheelColor;
        smokeButton.defaultColor = defSmokeColor;
        windowButton.defaultColor = defWindowColor;

        activeButton.defaultColor = Color.white;
    }

    public void PlayAnimation () {

        // ModificationClass clears this parameter on every category click and sets it again for
        // wheels.
        Camera.main.GetComponent<Animator>().SetBool("WheelCamera", true);

    }

    public void StopAnimation ()
    {

        Camera.main.GetComponent<Animator>().SetBool("WheelCamera", false);


    }

}

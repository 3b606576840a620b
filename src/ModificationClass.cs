/*
 * Category button in the modification menu. A click turns off the wheel camera animation and sets
 * the handler's active category from this button's enum. For wheels it turns the animation back
 * on.
 */
using UnityEngine;

public class ModificationClass : MonoBehaviour {

    public enum modifierClass {

        chassis = 0, 
        wheel =  1,
        smoke = 2,
        window = 3,
    }

    public ModificationClass.modifierClass _modifierClass;

    void Awake () {



    }

    void OnClick () {

        // Looks up the handler on every click, so one must exist in the scene.
        ModificationHandler handler = FindObjectOfType<ModificationHandler>();
        handler.StopAnimation();

        // Each case maps by name, because ModificationHandler's enum declares no explicit values.
        switch (_modifierClass)
        {

            case modifierClass.chassis:

                handler._modifierClass = ModificationHandler.modifierClass.chassis;

                break;

            case modifierClass.wheel:

                handler._modifierClass = ModificationHandler.modifierClass.wheel;
                handler.PlayAnimation();

                break;

            case modifierClass.smoke:

                handler._modifierClass = ModificationHandler.modifierClass.smoke;

                break;

            case modifierClass.window:

                handler._modifierClass = ModificationHandler.modifierClass.window;

                break;


        }

    }

}

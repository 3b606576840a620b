/*
 * Button for one of three quality presets. A click sets the quality index mapped from its enum
 * value: Low to 1, Medium to 3 and High to 5. Update paints the button white while the current
 * quality index equals its preset.
 */
using UnityEngine;

public class GraphicsLevel : MonoBehaviour {

    public enum graphicsLevel {

        Low = 0,  
        Medium = 1,
        High = 2,
    }

    public GraphicsLevel.graphicsLevel _graphicsLevel;
    UIButton button;
    Color defButtonColor;

    void Awake () {

        button = GetComponent<UIButton>();
        defButtonColor = button.defaultColor;

    }

    void OnClick () {

        switch (_graphicsLevel)
        {

            case graphicsLevel.Low:
                QualitySettings.SetQualityLevel(1);
                break;

            case graphicsLevel.Medium:
                QualitySettings.SetQualityLevel(3);
                break;

            case graphicsLevel.High:
                QualitySettings.SetQualityLevel(5);
                break;

        }

    }

    void Update () {

        // Reset first so the button returns to its default colour once another preset is chosen.
        button.defaultColor = defButtonColor;

        if (QualitySettings.GetQualityLevel() == 1 && _graphicsLevel == graphicsLevel.Low)
        {
            button.defaultColor = Color.white;
        }

        if (QualitySettings.GetQualityLevel() == 3 && _graphicsLevel == graphicsLevel.Medium)
        {
            button.defaultColor = Color.white;
        }

        if (QualitySettings.GetQualityLevel() == 5 && _graphicsLevel == graphicsLevel.High)
        {
            button.defaultColor = Color.white;
        }


    }

}

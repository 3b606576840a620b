/*
 * Pulses a label when its text changes: a changed frame plays the scale tween forward and an
 * unchanged one plays it back, but neither starts while the tween is active and enabled.
 */
using UnityEngine;

public class Label_TweenScale : MonoBehaviour {

    UILabel label;
    TweenScale ts;
    string currentText;

    void Start () {

        label = GetComponent<UILabel>();
        ts = GetComponent<TweenScale>();

    }

	void Update () {

        if (label.text != currentText)
        {

            if (!ts.isActiveAndEnabled)
            {
                ts.PlayForward();
            }

        }
        else
        {

            if (!ts.isActiveAndEnabled)
            {
                ts.PlayReverse();
            }

        }

        currentText = label.text;

    }
}

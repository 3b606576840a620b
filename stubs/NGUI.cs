// Stand-in for the NGUI widgets the scripts use: UIButton (defaultColor), UILabel (text), UISlider
// (value) and TweenScale, which tweens its transform's localScale and then disables itself.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;
    float factor;
    float direction = 1f;

    public void PlayForward() { direction = 1f; enabled = true; }
    public void PlayReverse() { direction = -1f; enabled = true; }

    void Update()
    {
        factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        transform.localScale = Vector3.Lerp(from, to, factor);
        if (factor == (direction > 0 ? 1f : 0f)) enabled = false;
    }
}

/*
 * Lowers each child wheel collider's forward and sideways friction stiffness as its slip grows,
 * every physics step. Awake caches the friction curves once, so only stiffness changes and the
 * other curve settings keep their starting values.
 */
using UnityEngine;

public class RCCDynamicWheelStiffness : MonoBehaviour {

    WheelCollider[] wc;
    WheelFrictionCurve[] wcForwardCurves;
    WheelFrictionCurve[] wcSidewaysCurves;
    float[] forwardStiffness;
    float[] sidewaysStiffness;
    public float minimumForwardStiffness = 0.15f;
    public float minimumSidewaysStiffness = 0.15f;

    void Awake() {

        wc = GetComponentsInChildren<WheelCollider>();
        wcForwardCurves = new WheelFrictionCurve[wc.Length];
        wcSidewaysCurves = new WheelFrictionCurve[wc.Length];
        forwardStiffness = new float[wc.Length];
        sidewaysStiffness = new float[wc.Length];

        for (int i = 0; i < wc.Length; i++) {

            wcForwardCurves[i] = wc[i].forwardFriction;
            wcSidewaysCurves[i] = wc[i].sidewaysFriction;

        }

    }

    void FixedUpdate () {

        for (int i = 0; i < wc.Length; i++) {

            WheelHit wch;
            wc[i].GetGroundHit(out wch);

            // Lerp clamps the slip to 0..1, so zero slip gives 1.25 and a slip of 1 or more gives
            // the minimum; a slip of 0.5 with minimum 0.15 gives 0.7.
            forwardStiffness[i] = Mathf.Lerp(1.25f, minimumForwardStiffness, Mathf.Abs(wch.forwardSlip));
            sidewaysStiffness[i] = Mathf.Lerp(1.25f, minimumSidewaysStiffness, Mathf.Abs(wch.sidewaysSlip));

            // WheelFrictionCurve is a struct, so the cached copy is edited and then assigned back
            // to the collider to take effect.
            wcForwardCurves[i].stiffness = forwardStiffness[i];
            wcSidewaysCurves[i].stiffness = sidewaysStiffness[i];
            wc[i].forwardFriction = wcForwardCurves[i];
            wc[i].sidewaysFriction = wcSidewaysCurves[i];

        }

    }

}

using UnityEngine;

/// <summary>
/// The car: player input while control is given, speed and engine rpm from the rigidbody, and the
/// inputs handed to the wheel colliders.
/// </summary>
public class RCCCarControllerV2 : MonoBehaviour {

    Rigidbody rigid;

    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;

    public bool canControl = true;
    public bool showroom;
    public bool headLightsOn;
    internal bool reversing;

    public float engineTorque = 1500f;
    public float steerAngle = 40f;
    public float maxspeed = 220f;
    public float minEngineRPM = 1000f;
    public float maxEngineRPM = 7000f;

    internal float motorInput;
    internal float steerInput;
    internal float speed;
    internal float engineRPM;

    void Awake () {

        rigid = GetComponent<Rigidbody>();

    }

    void FixedUpdate () {

        // In the showroom MainMenuCarMovement writes the inputs; elsewhere they are the player's,
        // and zero while control is withheld.
        if (!showroom) {
            motorInput = canControl ? Input.GetAxis("Vertical") : 0f;
            steerInput = canControl ? Input.GetAxis("Horizontal") : 0f;
        }

        // km/h, the unit of the drift scripts' speed thresholds.
        speed = rigid.velocity.magnitude * 3.6f;
        engineRPM = Mathf.Lerp(minEngineRPM, maxEngineRPM, speed / maxspeed);
        reversing = motorInput < 0f && Vector3.Dot(rigid.velocity, transform.forward) <= 0f;

        RearLeftWheelCollider.motorTorque = engineTorque * motorInput;
        RearRightWheelCollider.motorTorque = engineTorque * motorInput;
        FrontLeftWheelCollider.steerAngle = steerAngle * steerInput;
        FrontRightWheelCollider.steerAngle = steerAngle * steerInput;

    }

}

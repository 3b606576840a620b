/*
 * Drives the showroom car forward at full throttle until it enters a trigger named "Stop Line". It
 * then reverses the motor and eases steering toward -1.
 */
using UnityEngine;

public class MainMenuCarMovement : MonoBehaviour {

    RCCCarControllerV2 carController;
    float accTime;
    bool stopNow;

	void Start () {

        carController = GetComponent<RCCCarControllerV2>();
        carController.showroom = true;

    }


    void FixedUpdate()
    {
        Move();
    }

    public void Move () {

        accTime += Time.deltaTime;

        if (!stopNow)
        {
            carController.motorInput = 1f;
        }
        else
        {
            carController.motorInput = -1f;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the steering
            // closes 6% of the gap to -1 each step.
            carController.steerInput = Mathf.Lerp(carController.steerInput, -1f, Time.deltaTime * 3f);
        }

    }

    void OnTriggerEnter (Collider col)
    {
        if (col.transform.name == "Stop Line")
        {
            stopNow = true;
        }

    }

}

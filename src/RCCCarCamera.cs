using UnityEngine;

/// <summary>
/// Chase camera: while enabled it stays behind and above the player's car and looks at it.
/// </summary>
public class RCCCarCamera : MonoBehaviour {

    public Transform playerCar;
    public Rigidbody playerRigid;
    public RCCCarControllerV2 playerCarController;

    public float distance = 6f;
    public float height = 2f;

    void LateUpdate () {

        transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(playerCar);

    }

}

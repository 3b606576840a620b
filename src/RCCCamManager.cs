using UnityEngine;

/// <summary>
/// Switches between the chase camera and the far fixed camera (cameraChangeCount 2).
/// </summary>
public class RCCCamManager : MonoBehaviour {

    RCCCarCamera carCamera;
    public RCCChildFixedCam fixedCamera;
    public int cameraChangeCount;

    void Awake () {

        carCamera = GetComponent<RCCCarCamera>();

    }

    public void ChangeCamera () {

        if (cameraChangeCount == 2) {

            // The fixed camera looks at the car; activating it applies the saved image effects.
            carCamera.enabled = false;
            fixedCamera.player = carCamera.playerCar;
            fixedCamera.gameObject.SetActive(true);

        } else {

            fixedCamera.gameObject.SetActive(false);
            carCamera.enabled = true;

        }

    }

}

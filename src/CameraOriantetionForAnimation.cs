using UnityEngine;

/// <summary>
/// Keeps the menu camera looking at the showroom car.
/// </summary>
public class CameraOriantetionForAnimation : MonoBehaviour {

    Transform target;

    public void FindTarget (GameObject car) {

        target = car.transform;

    }

    void LateUpdate () {

        transform.LookAt(target);

    }

}

/*
 * Holds a car's part colours and applies them. Start loads each colour from preferences keyed by
 * the object's name plus the part name. If no key exists it falls back to the current material
 * colour, or to white for smoke. UpdateColors pushes all four colours onto the materials and smoke
 * particles. ModificationHandler writes the fields and calls UpdateColors, and nothing persists
 * until SaveColors.
 */
using UnityEngine;

public class ModificationApplier : MonoBehaviour {

    public MeshRenderer chassis;
    public MeshRenderer window;
    public MeshRenderer[] wheel;
    public GameObject smoke;

    /// <summary>
    /// Set directly by ModificationHandler before it calls UpdateColors.
    /// </summary>
    internal Color chassisColor;
    internal Color windowColor;
    internal Color wheelColor;
    internal Color smokeColor;

    void Start () {

        // Keys are per car, so an object named "Car1" reads "Car1chassisColor".
        if (PlayerPrefs.HasKey(transform.name + "chassisColor"))
        {
            chassisColor = PlayerPrefsX.GetColor(transform.name + "chassisColor");
        }
        else
        {
            chassisColor = chassis.material.color;
        }

        if (PlayerPrefs.HasKey(transform.name + "windowColor"))
        {
            windowColor = PlayerPrefsX.GetColor(transform.name + "windowColor");
        }
        else
        {
            windowColor = window.material.color;
        }

        if (PlayerPrefs.HasKey(transform.name + "wheelColor"))
        {
            wheelColor = PlayerPrefsX.GetColor(transform.name + "wheelColor");
        }
        else
        {
            // The first wheel's colour is the shared default, so wheel needs at least one entry.
            wheelColor = wheel[0].material.color;
        }

        if (PlayerPrefs.HasKey(transform.name + "smokeColor"))
        {
            smokeColor = PlayerPrefsX.GetColor(transform.name + "smokeColor");
        }
        else
        {
            smokeColor = Color.white;
        }


        UpdateColors();
    }


    public void UpdateColors () {

        chassis.material.color = chassisColor;
        window.material.color = windowColor;
        foreach (MeshRenderer wheelRenderer in wheel)
        {
            wheelRenderer.material.color = wheelColor;
        }

        smoke.GetComponent<ParticleSystem>().startColor = smokeColor;
        

        }


    public void SaveColors () {

        PlayerPrefsX.SetColor(transform.name + "chassisColor", chassisColor);
        PlayerPrefsX.SetColor(transform.name + "windowColor", windowColor);
        PlayerPrefsX.SetColor(transform.name + "wheelColor", wheelColor);
        PlayerPrefsX.SetColor(transform.name + "smokeColor", smokeColor);

    }

}

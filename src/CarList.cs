using UnityEngine;

/// <summary>
/// The car prefabs the player can pick; the Instance getter looks the object up once and then
/// caches it.
/// </summary>
public class CarList : MonoBehaviour {

    static CarList _Instance;
    public static CarList Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = GameObject.FindObjectOfType<CarList>();
            }
            return _Instance;
        }
    }

    public GameObject[] playerCars;

}

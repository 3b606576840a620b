/*
 * Each frame copies the MusicVolume preference onto this object's AudioSource, reading 0 while
 * unset.
 */
using UnityEngine;

public class GetVolume : MonoBehaviour {

    float volume;
    AudioSource aS;

    void Awake () {

        aS = GetComponent<AudioSource>();

    }

	void Update () {

        volume = PlayerPrefs.GetFloat("MusicVolume");

        if (aS.volume != volume)
        {
            aS.volume = volume;
        }

    }

}

using UnityEngine;
using System.Collections;

public class ThunderSound : MonoBehaviour {

	AudioSource aS;

	// Use this for initialization
	void Start ()
	{
		aS = GetComponent<AudioSource>();
	

			
			StartCoroutine(Thunder());
	}
	
	

	/// <summary>
	/// Enumerator that plays the thunder sound every 30 seconds.
	/// </summary>
	IEnumerator Thunder() {



		// The first thunder plays 30 s after Start, not immediately.
		while (true) {

		
			yield return new WaitForSeconds(30);

			aS.Play();


		}

	}
}

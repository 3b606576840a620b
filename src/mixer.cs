/*
 * Drives engine sound through an AudioMixer. Each frame it smooths the car's engine RPM toward its
 * current value and sets each layer's volume between -10 and 0: the volume peaks at that layer's
 * target RPM and falls off on either side. Pitch rises from 0.5 to 1.5 as RPM approaches the
 * maximum. Only the first two entries reach the mixer's Low and High parameters.
 */
using UnityEngine;
using UnityEngine.Audio;

public class mixer : MonoBehaviour {

	
	public AudioMixer masterMixer;
	RCCCarControllerV2 carController;
	public float rpm;
	public float[] volumes;
	public float[] pitches;
	public float[] targetRPMs;



	void Start() {
	



		carController = FindObjectOfType<RCCCarControllerV2>();


		
	}
	void Update () 
	{
		carController = FindObjectOfType<RCCCarControllerV2>();


		rpm = Mathf.Lerp(rpm, carController.engineRPM, Time.deltaTime*10);

		for (int i = 0; i < volumes.Length; i++) 
		{		
			if (rpm < targetRPMs[i]) {
				// Example: with a target of 3000, an RPM of 1500 gives -5, and so does 4500, since
				// (4500 - 3000) / 3000 = 0.5.
				volumes[i] = Mathf.Lerp(-10,0,rpm/targetRPMs[i]);
			}

			else {			
				volumes[i] = Mathf.Lerp(0,-10,(rpm-targetRPMs[i])/(targetRPMs[i]));
			}

			
			pitches[i] = Mathf.Lerp(0.5f, 1.5f, rpm/carController.maxEngineRPM);
				
		}

		masterMixer.SetFloat("LowVolume",volumes[0]);
		masterMixer.SetFloat("HighVolume",volumes[1]);
		
		masterMixer.SetFloat("LowPitch",pitches[0]);
		masterMixer.SetFloat("HighPitch",pitches[1]);

	}


	
}

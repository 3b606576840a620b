using UnityEngine;

/// <summary>
/// Sets brake light emission brightness from throttle input and reverse state.
/// </summary>
public class RCCLights : MonoBehaviour {

	private RCCCarControllerV2 carController;
	public Renderer stopLight;
	private float brakeLightInput;
	
	void Awake () {

		carController = GetComponent<RCCCarControllerV2>();

		// Adding EmissionColor to our brake lights.
		stopLight.material.SetColor("_EmissionColor", Color.white);


	}


	void Update () {

		if (carController.headLightsOn) {//light levels when head lights are on
			
			// Negative motorInput brightens the light, so an input of -1 gives 2. With headlights
			// on, the 0.5 floor keeps a dim tail light.
			brakeLightInput = Mathf.Clamp(-carController.motorInput * 2f, .5f, 5f); 
			
		}
		else {//light levels when head lights are off

			brakeLightInput = Mathf.Clamp(-carController.motorInput * 2f ,0f, 5f); 
		}

		// While reversing, a fixed tail level replaces the brake brightness.
		if (!carController.reversing) {		
			
			stopLight.material.SetColor("_EmissionColor", new Color(brakeLightInput, brakeLightInput, brakeLightInput, 1f));
			
		} 
		else {
			//Normal tail light if headlights are on and reverse
			if (carController.headLightsOn) {//light levels when head lights are on
			stopLight.material.SetColor("_EmissionColor", new Color(.35f, .35f, .35f, 1f));
				
			}
			else {//light levels when head lights are off

				stopLight.material.SetColor("_EmissionColor", Color.black);
				
			}

		}

	}



}

/*
 * Ties a slider to a saved music or master volume, chosen by isMusic; Awake loads the value, with
 * 0 if none was saved, and each change saves it.
 */
using UnityEngine;

public class SetVolume : MonoBehaviour {
	UISlider slider;

	public bool isMusic;



	void Awake(){
		slider = GetComponent<UISlider>();

		if(isMusic){
			slider.value = PlayerPrefs.GetFloat("MusicVolume");
		}else{
			slider.value = PlayerPrefs.GetFloat("MasterVolume");
		}

		
	}

	public void OnChangeValue(){

		if(isMusic){
			PlayerPrefs.SetFloat("MusicVolume", slider.value);
		}else{
			PlayerPrefs.SetFloat("MasterVolume", slider.value);
		}
		

	}
	



	void Update () {
	
	}
}

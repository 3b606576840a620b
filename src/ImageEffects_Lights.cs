/*
 * Ties a UI button to the stored HQLights preference: each click flips it between 0 and 1, and
 * every frame the button's default color shows white for 1 or its original color for 0.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Audio;

public class ImageEffects_Lights : MonoBehaviour {
	
	private UIButton button;
	/// <summary>
	/// The button's original color, captured in Awake and restored whenever HQLights is 0.
	/// </summary>
	private Color defCol;
	
	void Awake (){
		
		button = GetComponent<UIButton>();
		defCol = button.defaultColor;
		
		if(!PlayerPrefs.HasKey("HQLights")){ PlayerPrefs.SetInt("HQLights", 0); }
		
	}
	
	// On pressed
	void OnClick (){
			
		if(PlayerPrefs.GetInt("HQLights") == 0){
			
			PlayerPrefs.SetInt("HQLights", 1);
			
		}else if(PlayerPrefs.GetInt("HQLights") == 1){
			
			PlayerPrefs.SetInt("HQLights", 0);
			
		}
		
		
	}
	
	// Continous loop
	void Update (){
		
		if(PlayerPrefs.GetInt("HQLights") == 1){
			button.defaultColor = Color.white;
		}
		
		if(PlayerPrefs.GetInt("HQLights") == 0){
			button.defaultColor = defCol;
		}
		
	}
	
}

using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Audio;

public class GameplayHandler_Freestyle : MonoBehaviour {
	
	private GameObject player;
	private Camera mainCamera;
	public string animationStateName;
	public float countDown; // Time of the first animation
	public GameObject UIRoot; // UIRoot in the level
	public GameObject ScoreboardUIRoot; // Scoreboard UIRoot in the level at the end
	public GameObject redLight; // Red light of the traffic light
	public GameObject yellowLight; // Yellow light of the traffic light
	public GameObject greenLight; // Green light of the traffic light
	public float currentDriftPoints; // Current DriftPoints
	public bool isPaused; // Level is paused
	public GameObject OptionsMenu; // Options menu root
	public AudioMixer mixer; // Audio mixer (for fading etc)
	private float masterVolume; // Master volume
	private float musicVolume; // Music volume

	void Start(){ 
		// Time scale survives scene loads, so a restart or menu trip made while paused at 0 would
		// otherwise freeze this level.
		Time.timeScale=1; 
		
		// Finding and enabling Main camera
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		// The Animator drives the camera during the intro; CountDown swaps it back to
		// RCCCarCamera.
		mainCamera.GetComponent<Animator>().enabled = true;
		mainCamera.GetComponent<Animator>().Play(animationStateName);
		mainCamera.GetComponent<RCCCarCamera>().enabled = false;
		UIRoot.SetActive(false);
				
		// Starting Coutdown Timer
		StartCoroutine("CountDownTimer");
	}
	
	// Timer before the actual intro animation begins
	IEnumerator CountDownTimer (){
		
		// Scaled time, so this wait stalls while paused. SkipIntro can stop it by name only
		// because it was started by name.
		yield return new WaitForSeconds(countDown);
		
		StartCoroutine("CountDown");
		
	}
	
	
	// Second timer before the actual level begins
	IEnumerator CountDown (){
		
		// FinishedLevel reads player, so it must run after this.
		player = GameObject.FindGameObjectWithTag("Player");
				
		mainCamera.GetComponent<Animator>().enabled = false;
		mainCamera.GetComponent<RCCCarCamera>().enabled = true;
		UIRoot.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		// Runs alongside this coroutine: control is granted 3 s later, when the green light comes
		// on (1 s red + 2 s yellow).
		StartCoroutine("StartLights");
		
		yield return new WaitForSeconds(3);
		
		// Allow player control and start the level
		player.GetComponent<RCCCarControllerV2>().canControl = true;
		player.GetComponent<RCCDriftControllerFreestyle>().startedLevel = true;
	
	}
	
	// Traffic lights at the beginning of the level
	IEnumerator StartLights (){
		
		redLight.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		yellowLight.SetActive(true);
		
		redLight.SetActive(false);
		
		yield return new WaitForSeconds(2);
		
		greenLight.SetActive(true);
		yellowLight.SetActive(false);
		
		yield return new WaitForSeconds(1);
		
		greenLight.SetActive(false);
		
	}
	
	// Skip Intro 
	public void SkipIntro (){
		
		// Stop the timer and start the next function directly
		StopCoroutine("CountDownTimer");
		StartCoroutine("CountDown");
	
	}
	
	// Called by the "options" button in the UIRoot
	public void Options (){
		
		// Toggle the pause state
		isPaused=!isPaused;
		
		if(isPaused){
			
			OptionsMenu.SetActive(true);
			
			Time.timeScale = 0;
			AudioListener.volume = 0;
			
		}else{	
			
			OptionsMenu.SetActive(false);
			
			// Update restores the saved master volume on the next frame, replacing this 1.
			Time.timeScale = 1;
			AudioListener.volume = 1;
			
		}
		
	}
	
	// Setting the volume
	void Update (){
		
		// Applying player prefs to audio mixer
		masterVolume = PlayerPrefs.GetFloat("MasterVolume");
		musicVolume = PlayerPrefs.GetFloat("MusicVolume");
		
		if(AudioListener.volume != masterVolume && !isPaused){
			
			AudioListener.volume = masterVolume;
			
		}
		
		// Maps a 0 to 1 setting onto -80 to 0 dB, e.g. 0.5 gives -40 dB. A missing key reads as 0,
		// muting music.
		mixer.SetFloat("MusicVolume", Mathf.Lerp(-80,0,musicVolume));
	
	}
	
	// Called by the player collision, activates the ScoreboardUI
	public void FinishedLevel() {
	
		player.GetComponent<RCCCarControllerV2>().canControl = false; // Cancel player control
		
		// Get the DriftPoints from the drift script
		RCCDriftControllerFreestyle driftController = player.GetComponent<RCCDriftControllerFreestyle>();
		currentDriftPoints = driftController.totalDriftPoints;
		
		int coins = PlayerPrefs.GetInt("PlayerCoins"); // Get current coins
		
		// Give the player the coins
		PlayerPrefs.SetInt ("PlayerCoins", coins + (int)currentDriftPoints);
		
		// Record DriftPoints
		float recordDrift	= PlayerPrefs.GetInt("RecordDriftPoints");
		// Stored truncated, so 1234.7 beats a record of 1234 but stores 1234 again.
		if(currentDriftPoints > recordDrift){
			
			PlayerPrefs.SetInt("RecordDriftPoints", (int)currentDriftPoints);
		}
		
		// Switch to the far away camera
		mainCamera.GetComponent<RCCCamManager>().cameraChangeCount = 2;
		mainCamera.GetComponent<RCCCamManager>().ChangeCamera();
		
		UIRoot.SetActive(false);
		ScoreboardUIRoot.SetActive(true);
		ScoreboardUIRoot.GetComponent<ScoreboardHandlerFreestyle>().GetValues();
		
	}
	
	// Set Audio levels
	public void SetMusicVolume (float volume){
		
		PlayerPrefs.SetFloat ("MusicVolume", volume);
		
	} 
	
	public void SetMasterVolume (float volume){
		
		PlayerPrefs.SetFloat ("MasterVolume", volume);
		
		
	}
	
	public void MainMenu() {
		
		Application.LoadLevel(1); // Load menu level (Skybox with the main menu menus)
		
	}
	
	public void RestartScene (){
		
		Application.LoadLevel(Application.loadedLevel); // Reload active level
		
	}
	
	
	
}

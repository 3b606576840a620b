/*
 * Runs one level from intro to scoreboard. Start plays the camera intro and hides the HUD.
 * CountDownTimer waits out the intro, or SkipIntro cuts it short. CountDown then gives the camera
 * back to RCCCarCamera, shows the HUD and runs StartLights before enabling the car. FinishedLevel
 * must come after CountDown, because only CountDown fills player. It reads the drift script's
 * totals, awards coins and medal points, updates the records in PlayerPrefs and shows the
 * scoreboard. Options pauses the game, and Update applies the stored volumes every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayHandler : MonoBehaviour {

    GameObject player;
    Camera mainCamera;
    public string animationStateName;
    public float countDown;
    /// <summary>
    /// Read in parallel with medalRewards by CheckMedalTimes, so medalRewards needs at least as
    /// many entries.
    /// </summary>
    public int[] medalTimes;
    public int[] medalRewards;
    public GameObject UIRoot;
    public GameObject ScoreboardUIRoot;

    //StartLights
    public GameObject redLight;
    public GameObject yellowLight;
    public GameObject greenLight;

    //Scores
    public float currentLapTime;
    public float fastestLapTime;
    public float currentDriftPoints;
    public float currentTimePoints;

    //Options
    public bool isPaused;
    public GameObject OptionsMenu;
    public UnityEngine.Audio.AudioMixer mixer;
    float masterVolume;
    float musicVolume;

    void Start () {

        // The time scale survives scene loads, so a level loaded while paused through Options
        // would otherwise start frozen.
        Time.timeScale = 1;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        //Animating camera for intro
        mainCamera.GetComponent<Animator>().enabled = true;
        mainCamera.GetComponent<Animator>().Play(animationStateName);

        //Disable camera controller while animating
        mainCamera.GetComponent<RCCCarCamera>().enabled = false;

        //Deactive UI and show intro
        UIRoot.SetActive(false);
        StartCoroutine("CountDownTimer");
    }

    IEnumerator CountDownTimer () {

        yield return new WaitForSeconds(countDown);

        StartCoroutine("CountDown");

    }

    /// <summary>
    /// Timeline from its start: HUD at 0 s, red light at 1 s, yellow at 2 s, green light and car
    /// control at 4 s, green off at 5 s.
    /// </summary>
    IEnumerator CountDown () {

        player = GameObject.FindGameObjectWithTag("Player");

        mainCamera.GetComponent<Animator>().enabled = false;
        mainCamera.GetComponent<RCCCarCamera>().enabled = true;
        UIRoot.SetActive(true);
        yield return new WaitForSeconds(1.0f);

        StartCoroutine("StartLights");

        // These waits use scaled time, so pausing with Options during the countdown also holds
        // back car control.
        yield return new WaitForSeconds(3.0f);

        player.GetComponent<RCCCarControllerV2>().canControl = true;
        player.GetComponent<RCCDriftController>().startedLevel = true;
    }


    IEnumerator StartLights() {

        redLight.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        yellowLight.SetActive(true);
        redLight.SetActive(false);

        yield return new WaitForSeconds(2.0f);

        greenLight.SetActive(true);
        yellowLight.SetActive(false);

        yield return new WaitForSeconds(1.0f);

        greenLight.SetActive(false);
    }


    /// <summary>
    /// Stops the pending intro wait and starts the countdown at once instead of after countDown
    /// seconds.
    /// </summary>
    public void SkipIntro () {

        StopCoroutine("CountDownTimer");
        StartCoroutine("CountDown");

    }

    /// <summary>
    /// Every index is tested, and the last one whose time the lap beats sets the reward. With times
    /// {120, 90, 60} and rewards {100, 200, 300}, a 75 s lap gets 100, then 200, then fails 60,
    /// ending at 200. With no match the previous value stays, which is zero by default.
    /// </summary>
    void CheckMedalTimes() {

        for (int i = 0; i < medalTimes.Length; i++)
        {

            if (currentLapTime < medalTimes[i])
            {

                currentTimePoints = medalRewards[i];

            }

        }

    }

    /// <summary>
    /// A time scale of zero freezes physics and scaled waits, and a listener volume of zero mutes
    /// everything while paused. Resuming sets volume 1, which the next Update replaces with the
    /// stored master volume.
    /// </summary>
    public void Options () {

        isPaused = !isPaused;

        if (isPaused) {
            OptionsMenu.SetActive(true);
            Time.timeScale = 0;
            AudioListener.volume = 0;
        }
        else {
            OptionsMenu.SetActive(false);
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

    }

    void Update () {

        // A missing key reads as 0.
        masterVolume = PlayerPrefs.GetFloat("MasterVolume");
        musicVolume = PlayerPrefs.GetFloat("MusicVolume");

        // The pause check keeps this from undoing the mute that Options applies.
        if (AudioListener.volume != masterVolume && !isPaused)
        {
            AudioListener.volume = masterVolume;
        }

        // Lerp clamps the 0..1 value into -80..0 dB, so 0.9 gives -8 dB and 0 gives -80.
        mixer.SetFloat("MusicVolume", Mathf.Lerp(-80, 0, musicVolume));

    }

    public void FinishedLevel () {

        player.GetComponent<RCCCarControllerV2>().canControl = false;
        RCCDriftController driftController = player.GetComponent<RCCDriftController>();
        driftController.finishedLevel = true;
        // The open drift counts too: the drift script banks it only on its next Update.
        currentDriftPoints = driftController.totalDriftPoints + driftController.currentDriftPoints;
        currentLapTime = driftController.currentTime;

        CheckMedalTimes();

        int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
        // Coins gain the truncated sum of drift and medal points; for example, 1234.7 + 200 adds
        // 1434.
        PlayerPrefs.SetInt("PlayerCoins", currentCoins + (int)(currentDriftPoints + currentTimePoints));


        //Checking records

        float recordDrift = PlayerPrefs.GetInt("RecordDriftPoints");
        float recordPoints = PlayerPrefs.GetInt("RecordTotalPoints");
        fastestLapTime = PlayerPrefs.GetFloat("RecordFastestTime");

        if (currentDriftPoints > recordDrift)
        {

            PlayerPrefs.SetInt("RecordDriftPoints", (int)currentDriftPoints);
        }

        // GetFloat returns 0 for a missing key, which no lap would beat, so the first finished lap
        // is stored directly.
        if (PlayerPrefs.HasKey("RecordFastestTime"))
        {

            if (currentLapTime < fastestLapTime)
            {
                PlayerPrefs.SetFloat("RecordFastestTime", currentLapTime);
            }
        }
        else {
            PlayerPrefs.SetFloat("RecordFastestTime", currentLapTime);
        }


        if ((int)(currentDriftPoints + currentTimePoints) > recordPoints)
        {
            PlayerPrefs.SetInt("RecordTotalPoints", (int)(currentDriftPoints + currentTimePoints));
        }


        mainCamera.GetComponent<RCCCamManager>().cameraChangeCount = 2;
        mainCamera.GetComponent<RCCCamManager>().ChangeCamera();
        UIRoot.SetActive(false);
        ScoreboardUIRoot.SetActive(true);
        ScoreboardUIRoot.GetComponent<ScoreboardHandler>().GetValues();
    }

    public void SetMusicVolume(float volume)
    {

        PlayerPrefs.SetFloat("MusicVolume", volume);

    }

    public void SetMasterVolume(float volume)
    {

        PlayerPrefs.SetFloat("MasterVolume", volume);

    }

    public void MainMenu ()
    {
        Application.LoadLevel(1);
    }

    public void RestartScene ()
    {
        // Reloads the current scene; Start then resets the time scale.
        Application.LoadLevel(Application.loadedLevel);
    }


}

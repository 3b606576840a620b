/*
 * Main menu controller. On Awake it resets the time scale, caps the frame rate and writes default
 * volumes. It also switches between five menu panels, loads scenes, grants coins for a reward
 * result and applies the stored volumes each frame. Instance finds the handler in the scene on
 * first access and caches it.
 */
using UnityEngine;

public class MainMenuHandler : MonoBehaviour {

    static MainMenuHandler _Instance;
    public static MainMenuHandler Instance
    {
        get
        {
            
            if(_Instance == null)
            {
                _Instance = GameObject.FindObjectOfType<MainMenuHandler>();
            }
            return _Instance;
        }
    }

    public GameObject SelectCarMenu;
    public GameObject SelectLevelMenu;
    public GameObject ModificationMenu;
    public GameObject GetCoinsMenu;
    public GameObject OptionsMenu;
    public UnityEngine.Audio.AudioMixer mixer;
    float masterVolume;
    float musicVolume;

    void Awake()
    {

        Time.timeScale = 1;
        Application.targetFrameRate = 50;

        // Defaults are written only when absent, so values the player saved survive. A music value
        // of 0.9 maps to -8 dB in Update.
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {

            SetMusicVolume(0.9f);

        }

        if (!PlayerPrefs.HasKey("MasterVolume"))
        {

            SetMasterVolume(0.8f);

        }


    }


    /// <summary>
    /// Hides all five panels first, so the panel passed in ends up the only active one, even if it
    /// is one of them.
    /// </summary>
    public void EnableMenu(GameObject activeObject)
    {

        SelectCarMenu.SetActive(false);
        SelectLevelMenu.SetActive(false);
        ModificationMenu.SetActive(false);
        GetCoinsMenu.SetActive(false);
        OptionsMenu.SetActive(false);
        activeObject.SetActive(true);

    }

    public void SelectScene (int sceneIndex)
    {

        Application.LoadLevel(sceneIndex);

    }

    public void SetMusicVolume(float volume)
    {

        PlayerPrefs.SetFloat("MusicVolume", volume);

    }

    public void SetMasterVolume(float volume)
    {
   
        PlayerPrefs.SetFloat("MasterVolume", volume);

    }

    public void Quit()
    {

        Application.Quit();

    }

    public void EarnVirtualItem (bool successful)
    {
        // A failed or skipped view shows a message and grants nothing; success adds a fixed 1500
        // coins.
        if (!successful)
        {
            AndroidMessage.Create("Failed Video", "Video skipped. You need to watch full video");
            return;
        }

            int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
            PlayerPrefs.SetInt("PlayerCoins", currentCoins + 1500);
        

    }

    void Update ()
    {

        masterVolume = PlayerPrefs.GetFloat("MasterVolume");
        musicVolume = PlayerPrefs.GetFloat("MusicVolume");

        // Unlike the level handler, this has no pause check.
        if (AudioListener.volume != masterVolume)
        {
            AudioListener.volume = masterVolume;
        }

        // Same 0..1 to -80..0 dB mapping as in the level.
        mixer.SetFloat("MusicVolume", Mathf.Lerp(-80, 0, musicVolume));
    }


}

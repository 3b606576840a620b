/*
 * Drives the game's scenes end to end through Play's helpers. Each case opens a level with Scene,
 * Load or Drivable and feeds scripted command strings (wait, axis, drive, send, gui, slide) to
 * Type. It then checks component fields, PlayerPrefs, HUD text and the shared Engine state.
 * PlayerPrefs live in the static Engine.prefs, so saved values such as a bought paint colour
 * outlive a Load within one case. The wait amounts are the contract: each one puts a check on a
 * known side of a scripted time threshold.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One short test a job of the game, through the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// Three stages, with a tolerance of 3 decimals on the first. A 0.1 s push at full positive
    /// scroll leaves a field of view of 50. A further second pins it at the 20 floor. Full negative
    /// scroll for a second then pins it at the 60 ceiling.
    /// </summary>
    [Fact]
    public void ScrollWheelZoomsWithinTwentyToSixty()
    {
        Scene(1);
        var camera = Get<Camera>("Main Camera");
        Type("axis \"Mouse ScrollWheel\" 1", "wait 0.1");
        Assert.Equal(50f, camera.fieldOfView, 3);
        Type("wait 1");
        Assert.Equal(20f, camera.fieldOfView);
        Type("axis \"Mouse ScrollWheel\" -1", "wait 1");
        Assert.Equal(60f, camera.fieldOfView);
    }

    [Fact]
    public void ConnectButtonReachesThePlayService()
    {
        Scene(1);
        // The queued click at (20, 120) is consumed by the first GUI.Button that contains it in
        // the next OnGUI pass. The connection is checked only through the text it leaves in Log.
        Type("gui 20 120");
        Assert.Contains("Player Connected Event received", Log.ToString());
    }

    /// <summary>
    /// The five finish buttons form one column at x 300. Their y is 75 + 100 × i, so the clicks
    /// land at 75, 175, 275, 375 and 475. Each click must leave the very material object at the
    /// same index of finishes as the renderer's sharedMaterial, which is why Assert.Same is used.
    /// </summary>
    [Fact]
    public void EachFinishButtonPutsItsMaterialOnTheRenderer()
    {
        Scene(1);
        var changer = Get<materialChanger>("Paint Demo");
        var finishes = new[] { changer.flakesShader, changer.chromeShader, changer.metallicShader, changer.scratchShader, changer.unrealisticChromeShader };
        for (int i = 0; i < finishes.Length; i++)
        {
            Type("gui 300 " + (75 + 100 * i));
            Assert.Same(finishes[i], Get<Renderer>("Paint Demo").sharedMaterial);
        }
    }

    [Fact]
    public void CoinPacksAddCoinsOnlyWhenPaid()
    {
        Scene(1);
        // Before AnswerPaidForTest(true) the purchase gets no paid answer, so nothing is added.
        Type("send \"Main Menu\" Purchase1000K");
        Assert.Equal(0, Coins);
        BillingStore.AnswerPaidForTest(true);
        int before = 0;
        // Each paid pack adds its own amount, so the running total in before goes 50000, 200000,
        // 500000, 1000000 and then 2000000.
        foreach (var (pack, coins) in new[] { ("50K", 50000), ("150K", 150000), ("300K", 300000), ("500K", 500000), ("1000K", 1000000) })
        {
            Type("send \"Main Menu\" Purchase" + pack);
            Assert.Equal(before += coins, Coins);
        }
    }

    /// <summary>
    /// Checks the intro timeline against elapsed time. At 5.9 s the camera Animator still runs,
    /// having started in Intro, and the HUD root is hidden. By 7.1 s the Animator is off, the car
    /// camera is on and the red light is lit. At 8.1 s yellow replaces red, still without control.
    /// At 10.1 s green gives control, the drift level has started and the Skip Intro object is
    /// gone.
    /// </summary>
    [Fact]
    public void IntroAnimatesThenLightsThenGivesControlAtGreen()
    {
        Scene(2);
        var animator = Get<Animator>("Main Camera");
        var control = Car.GetComponent<RCCCarControllerV2>();
        Assert.Equal("Intro", animator.state);
        Type("wait 5.9");
        Assert.True(animator.enabled);
        Assert.False(Find("UI Root").activeSelf);
        Type("wait 1.2");
        Assert.False(animator.enabled);
        Assert.True(Get<RCCCarCamera>("Main Camera").enabled);
        Assert.True(Find("Red Light").activeSelf);
        Type("wait 1");
        Assert.True(Find("Yellow Light").activeSelf);
        Assert.False(Find("Red Light").activeSelf);
        Assert.False(control.canControl);
        Type("wait 2");
        Assert.True(Find("Green Light").activeSelf);
        Assert.True(control.canControl);
        Assert.True(Car.GetComponent<RCCDriftController>().startedLevel);
        Assert.DoesNotContain(Engine.objects, g => g.name == "Skip Intro");
    }

    [Fact]
    public void DriftPointsGrowThenBankAndShowOnTheHud()
    {
        Drivable(2);
        var drift = Car.GetComponent<RCCDriftController>();
        // A one-second drift at speed 50 and slip 0.5 earns about 30 points. While the drift is
        // open, the HUD shows them with no decimals, scaled above 1.
        Type("drive 50 0.5", "wait 1", "drive 50 0", "wait 0.1");
        Assert.InRange(drift.currentDriftPoints, 29f, 31f);
        Assert.Equal(drift.currentDriftPoints.ToString("0"), Text("Current Drift Points"));
        Assert.True(Find("Current Drift Points").transform.localScale.x > 1f);
        // Three seconds without slip close the drift. The open points move into totalDriftPoints,
        // the current counter returns to 0 and its label empties.
        Type("wait 3");
        Assert.Equal(0f, drift.currentDriftPoints);
        Assert.Equal("Drift Points: " + drift.totalDriftPoints.ToString("0"), Text("Drift Points"));
        Assert.Equal("", Text("Current Drift Points"));
        Assert.Equal("Lap: 1/1", Text("Lap Counter"));
    }

    [Fact]
    public void FourWaypointsMakeALapAndFinishTheLevel()
    {
        Drivable(2);
        // Lap takes the car through all four waypoints. Finishing shows the scoreboard, hides the
        // HUD root, takes away control and removes the Waypoints object.
        Lap();
        Assert.True(Find("Scoreboard").activeSelf);
        Assert.False(Find("UI Root").activeSelf);
        Assert.False(Car.GetComponent<RCCCarControllerV2>().canControl);
        Assert.DoesNotContain(Engine.objects, g => g.name == "Waypoints");
    }

    [Fact]
    public void FinishPaysCoinsSavesRecordsAndShowsTheCarFromTheFixedCamera()
    {
        Drivable(2);
        // The second drift is still open at the finish; it is paid with the first.
        Type("drive 50 0.5", "wait 1", "drive 0 0", "wait 3.1", "drive 50 0.5");
        Lap();
        var game = Get<GameplayHandler>("Gameplay");
        var drift = Car.GetComponent<RCCDriftController>();
        // This is read after Lap, so currentTime holds the finished lap time, which must also be
        // stored exactly as RecordFastestTime.
        var lapTime = drift.currentTime;
        Assert.InRange(lapTime, 4f, 5f);
        Assert.InRange(game.currentDriftPoints, 38f, 43f);
        Assert.Equal(drift.totalDriftPoints, game.currentDriftPoints);
        Assert.Equal(2000f, game.currentTimePoints);
        // Coins paid are the drift points plus the 2000 time reward, truncated by the int cast.
        // For example, 40.7 drift points pay 2040, and the same value is saved as
        // RecordTotalPoints.
        int total = (int)(game.currentDriftPoints + 2000);
        Assert.Equal(total, Coins);
        Assert.Equal(total, PlayerPrefs.GetInt("RecordTotalPoints"));
        Assert.Equal((int)game.currentDriftPoints, PlayerPrefs.GetInt("RecordDriftPoints"));
        Assert.Equal(lapTime, PlayerPrefs.GetFloat("RecordFastestTime"));
        Assert.Equal((game.currentDriftPoints + 2000).ToString("0"), Text("totalDriftCoinsLabel"));
        Assert.Equal("01:00:00", Text("goldTargetTimeLabel"));
        // At the finish the chase camera is off, and the fixed camera must aim at the car.
        Assert.False(Get<RCCCarCamera>("Main Camera").enabled);
        Aims(Find("Fixed Camera").transform, Car.transform);
    }

    [Fact]
    public void FreestyleRoundEndsAfter180SecondsAndPaysItsDriftPoints()
    {
        Drivable(3);
        var drift = Car.GetComponent<RCCDriftControllerFreestyle>();
        // Timer truncates rather than rounds. The fraction 0.996 is 99.6 hundredths and is shown
        // as 99, giving 00:01:99.
        Assert.Equal("00:01:99", drift.Timer(1.996f));
        // Still drifting when the clock runs out: that drift is banked and nothing is earned after.
        Type("drive 50 0.5", "wait 1", "drive 0 0", "wait 177", "drive 50 0.5");
        // After 1 + 177 s the round is still running. The next check comes two seconds later, past
        // the 180 s limit.
        Assert.False(Find("Scoreboard").activeSelf);
        Type("wait 2");
        var points = Get<GameplayHandler_Freestyle>("Gameplay").currentDriftPoints;
        // The range covers the banked one-second drift plus the second drift up to the limit.
        Assert.InRange(points, 86f, 88f);
        Assert.Equal(0f, drift.currentDriftPoints);
        Assert.Equal((int)points, Coins);
        Assert.Equal((int)points, PlayerPrefs.GetInt("RecordDriftPoints"));
        Assert.Equal(points.ToString("0"), Text("totalDriftCoinsLabel"));
        // When the round ends, the freestyle drift component is removed from the car.
        Assert.Null(Car.GetComponent<RCCDriftControllerFreestyle>());
        Aims(Find("Fixed Camera").transform, Car.transform);
    }

    [Fact]
    public void PauseMutesAndFreezesThenLevelsReloadOrReturnToTheMenu()
    {
        Scene(3);
        // The first Options send pauses the level: time scale and listener volume drop to 0 and
        // the menu shows. The second send restores scale 1 and volume 0.8.
        Type("send Gameplay Options", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Find("Options Menu").activeSelf);
        Type("send Gameplay Options", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.False(Find("Options Menu").activeSelf);
        var before = Find("Gameplay");
        // RestartScene reloads level 3 as new objects, so Find returns a different Gameplay.
        // MainMenu then loads level 1. The waits let the frame that applies each pending level
        // run.
        Type("send Gameplay RestartScene", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotSame(before, Find("Gameplay"));
        Type("send Gameplay MainMenu", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void VolumesDefaultThenFollowTheSlidersAndTheLevelsSetters()
    {
        Scene(1);
        var mixer = Get<MainMenuHandler>("Main Menu").mixer;
        float db;
        // Defaults are 0.9 for the music source and 0.8 for the listener. A music slider at 0.5
        // gives -40 dB on the mixer's MusicVolume, and SetMusicVolume 1 later gives 0 dB.
        Assert.Equal(0.9f, Get<AudioSource>("Music").volume);
        Assert.Equal(0.8f, AudioListener.volume);
        Type("send \"Main Menu\" EnableMenu \"Options Menu\"", "slide \"Music Slider\" 0.5", "slide \"Master Slider\" 0.25", "wait 0.1");
        Assert.Equal(0.5f, Get<AudioSource>("Music").volume);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.True(mixer.GetFloat("MusicVolume", out db));
        Assert.Equal(-40f, db);
        Load(2);
        Type("send Gameplay Options");
        Assert.Equal(0.5f, Get<UISlider>("Music Slider").value);
        // Options is sent again first, closing the pause menu, so the level is unpaused when the
        // setters run. The music slider value of 0.5 has carried into level 2's options menu.
        Type("send Gameplay Options", "send Gameplay SetMusicVolume 1", "send Gameplay SetMasterVolume 0.5", "wait 0.1");
        mixer.GetFloat("MusicVolume", out db);
        Assert.Equal(0f, db);
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void GraphicsButtonsSetQualityAndHighlightTheMatchingButton()
    {
        Scene(1);
        Type("send \"Main Menu\" EnableMenu \"Options Menu\"");
        // Low, Medium and High map to quality levels 1, 3 and 5. After each click only the pressed
        // button's defaultColor is white; the other two are gray.
        foreach (var (button, level) in new[] { ("Low", 1), ("Medium", 3), ("High", 5) })
        {
            Type("send " + button + " OnClick", "wait 0.1");
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            foreach (var other in new[] { "Low", "Medium", "High" })
                Assert.Equal(other == button ? Color.white : Color.gray, Get<UIButton>(other).defaultColor);
        }
    }

    [Fact]
    public void ImageEffectTogglesAreSavedAndFollowedByBothCameras()
    {
        Scene(2);
        // Bloom turns on, lens flare turns off and HQ lights give one pixel light.
        Type("send Gameplay Options", "send Bloom OnClick", "send \"Lens Flare\" OnClick", "send \"HQ Lights\" OnClick", "wait 0.1");
        Assert.True(Get<UnityStandardAssets.ImageEffects.BloomOptimized>("Main Camera").enabled);
        Assert.False(Get<FlareLayer>("Main Camera").enabled);
        Assert.Equal(1, QualitySettings.pixelLightCount);
        var cameras = Get<RCCCamManager>("Main Camera");
        // After ChangeCamera with cameraChangeCount set to 2, the Fixed Camera's effects must
        // match the same saved toggles.
        cameras.cameraChangeCount = 2;
        cameras.ChangeCamera();
        Assert.True(Get<UnityStandardAssets.ImageEffects.BloomOptimized>("Fixed Camera").enabled);
        Assert.False(Get<FlareLayer>("Fixed Camera").enabled);
    }

    [Fact]
    public void MenuShowsOnePanelLoadsLevelsAndQuits()
    {
        Scene(1);
        Type("send \"Main Menu\" EnableMenu \"Get Coins Menu\"", "send \"Main Menu\" EnableMenu \"Options Menu\"");
        // Enabling one panel hides the others. After Get Coins and then Options, Options is the
        // only one of the five left active.
        Assert.Equal(new[] { "Options Menu" }, new[] { "Select Car Menu", "Select Level Menu", "Modification Menu", "Get Coins Menu", "Options Menu" }
            .Where(panel => Find(panel).activeSelf));
        // Quit only sets Engine.quit here, so the case goes on and later commands still apply.
        Type("send \"Main Menu\" Quit");
        Assert.True(Engine.quit);
        // Clicking Freestyle only records a pending level, because LoadLevel defers the load.
        // Engine.Frame runs the frame that applies it, after which loadedLevel is 3.
        Type("send \"Main Menu\" EnableMenu \"Select Level Menu\"", "send Freestyle OnClick");
        Engine.Frame();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenWatched()
    {
        Scene(1);
        // EarnVirtualItem false pays nothing and logs the skip message; true pays 1500 coins.
        Type("send \"Main Menu\" EarnVirtualItem false");
        Assert.Equal(0, Coins);
        Assert.Contains("Failed Video: Video skipped. You need to watch full video", Log.ToString());
        Type("send \"Main Menu\" EarnVirtualItem true");
        Assert.Equal(1500, Coins);
    }

    [Fact]
    public void ShowroomSpawnsTheCarTheCameraWatchesAndItReversesAtTheStopLine()
    {
        Scene(1);
        // After 0.1 s the spawned car drives forward at motorInput 1, and the main camera aims at
        // it.
        Type("wait 0.1");
        var control = Car.GetComponent<RCCCarControllerV2>();
        Assert.Equal("Car A(Clone)", Car.name);
        Assert.Equal(1f, control.motorInput);
        Aims(Find("Main Camera").transform, Car.transform);
        // Entering the Stop Line switches the car to full reverse with steering below -0.1.
        // NextCar followed by SelectedCar then swaps to Car B and saves index 1.
        Type("send \"Car A(Clone)\" OnTriggerEnter \"Stop Line\"", "wait 0.1");
        Assert.Equal(-1f, control.motorInput);
        Assert.True(control.steerInput < -0.1f);
        Type("send Showroom NextCar", "wait 0.1", "send Showroom SelectedCar");
        Assert.Equal("Car B(Clone)", Car.name);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCarIndex"));
    }

    [Fact]
    public void PaintShopBuysPaintsHighlightsAndSavesAColour()
    {
        Scene(1);
        // With 1500 coins, the first Red click buys the colour for 1000, leaving 500 and a price
        // label of UNLOCKED. Only the second click paints, with alpha 0.8.
        PlayerPrefs.SetInt("PlayerCoins", 1500);
        Type("send \"Main Menu\" EnableMenu \"Modification Menu\"", "wait 0.1", "send \"Chassis Button\" OnClick", "send Red OnClick", "wait 0.1");
        Assert.Equal(500, Coins);
        Assert.Equal("UNLOCKED", Text("Red Price"));
        Type("send Red OnClick", "wait 0.1");
        var painted = new Color(1, 0, 0, 0.8f);
        Assert.Equal(painted, Car.GetComponent<ModificationApplier>().chassis.material.color);
        Assert.Equal(Color.white, Get<UIButton>("Chassis Button").defaultColor);
        Type("send \"Wheel Button\" OnClick");
        Assert.True(Get<Animator>("Main Camera").GetBool("WheelCamera"));
        // Save, then a reload of level 1, must restore that colour on the newly spawned car.
        Type("send Save OnClick");
        Load(1);
        Assert.Equal(painted, Car.GetComponent<ModificationApplier>().chassis.material.color);
    }

    [Fact]
    public void SpawnerPlacesTheSavedCarWithItsScoringLightsAndCamera()
    {
        Scene(1);
        // Index 1 spawns Car B. Level 3 gives the car the freestyle scorer, headlights and enabled
        // trails, and makes it the camera's playerCar. Level 2 gives the lap scorer, no headlights
        // and disabled trails, and hands the camera the car's Rigidbody.
        PlayerPrefs.SetInt("SelectedCarIndex", 1);
        Load(3);
        Assert.Equal("Car B(Clone)", Car.name);
        Assert.NotNull(Car.GetComponent<RCCDriftControllerFreestyle>());
        Assert.True(Car.GetComponent<RCCCarControllerV2>().headLightsOn);
        Assert.All(Car.GetComponentsInChildren<TrailRenderer>(), t => Assert.True(t.enabled));
        Assert.Same(Car.transform, Get<RCCCarCamera>("Main Camera").playerCar);
        Load(2);
        Assert.NotNull(Car.GetComponent<RCCDriftController>());
        Assert.False(Car.GetComponent<RCCCarControllerV2>().headLightsOn);
        Assert.All(Car.GetComponentsInChildren<TrailRenderer>(), t => Assert.False(t.enabled));
        Assert.Same(Car.GetComponent<Rigidbody>(), Get<RCCCarCamera>("Main Camera").playerRigid);
    }

    [Fact]
    public void CarReportsSpeedRpmReversingBrakeLightStiffnessAndEngineSound()
    {
        Drivable(2);
        var car = Car.GetComponent<RCCCarControllerV2>();
        var stopLight = Find("Stop Light").GetComponent<Renderer>().material;
        // Vertical 1 with drive 110 gives speed 110, about 4000 rpm and a rear sideways stiffness
        // of 0.7. Engine pitch follows Lerp(0.5, 1.5, rpm / 7000). Here 4000 / 7000 ≈ 0.571, so
        // pitch ≈ 1.071.
        Type("axis Vertical 1", "drive 110 0.5", "wait 1");
        Assert.Equal(110f, car.speed, 2);
        Assert.Equal(4000f, car.engineRPM, 0);
        Assert.Equal(0.7f, car.RearRightWheelCollider.sidewaysFriction.stiffness, 3);
        float pitch;
        Get<mixer>("Engine Sound").masterMixer.GetFloat("LowPitch", out pitch);
        Assert.Equal(Mathf.Lerp(0.5f, 1.5f, 4000f / 7000f), pitch, 2);
        // Braking while still moving is not reversing and lights the stop light at (2, 2, 2). Once
        // speed is 0, the same input counts as reversing and the light goes dark.
        Type("axis Vertical -1", "wait 0.1");
        Assert.False(car.reversing);
        Assert.Equal(new Color(2, 2, 2), stopLight.GetColor("_EmissionColor"));
        Type("drive 0 0", "wait 0.1");
        Assert.True(car.reversing);
        Assert.Equal(new Color(0, 0, 0), stopLight.GetColor("_EmissionColor"));
    }

    [Fact]
    public void NeonFlickersEveryTwentySecondsAndThunderEveryThirty()
    {
        Scene(1);
        var neon = Get<Renderer>("Neon").material;
        // The neon emission differs from its starting value at 20.5 s, is orange (1, 0.5, 0) at
        // 21.5 s and is back to the start by 27.5 s.
        var glow = neon.GetColor("_EmissionColor");
        Type("wait 20.5");
        Assert.NotEqual(glow, neon.GetColor("_EmissionColor"));
        Type("wait 1");
        Assert.Equal(new Color(1, 0.5f, 0), neon.GetColor("_EmissionColor"));
        Type("wait 6");
        Assert.Equal(glow, neon.GetColor("_EmissionColor"));
        Load(2);
        // After level 2 loads, the thunder source has not played at 29.9 s and has played once by
        // 30.1 s.
        Type("wait 29.9");
        Assert.Equal(0, Get<AudioSource>("Thunder").timesPlayed);
        Type("wait 0.2");
        Assert.Equal(1, Get<AudioSource>("Thunder").timesPlayed);
    }
}

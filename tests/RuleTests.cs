/*
 * Pins the single rules behind the scenario cases in JobTests: reward thresholds, drift
 * conditions, timers, lap counting, record saving, buying, showroom input and option toggles. Each
 * case sets fields or PlayerPrefs directly to reach one branch. It then drives that branch through
 * Play's commands, so each result is checked on both sides of its limit.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches the jobs rest on, grouped.</summary>
public class RuleTests
{
    [Fact]
    public void TheLastMedalTheLapTimeBeatsSetsTheReward()
    {
        Drivable(2);
        var game = Get<GameplayHandler>("Gameplay");
        // FinishedLevel is sent three times, each with a new currentTime. A 95 s lap earns 0, 80 s
        // earns 500 and 50 s earns 2000.
        foreach (var (lap, reward) in new[] { (95f, 0f), (80f, 500f), (50f, 2000f) })
        {
            Car.GetComponent<RCCDriftController>().currentTime = lap;
            Type("send Gameplay FinishedLevel");
            Assert.Equal(reward, game.currentTimePoints);
        }
    }

    [Fact]
    public void DriftCountsOnlyAtSpeedAndSlipAndItsMultiplierStepsUpToTen()
    {
        Drivable(2);
        var drift = Car.GetComponent<RCCDriftController>();
        // Speed 34 with slip 0.5 and speed 50 with slip 0.25 both score nothing, so a drift needs
        // enough of both.
        Type("drive 34 0.5", "wait 1", "drive 50 0.25", "wait 1");
        Assert.Equal(0f, drift.currentDriftPoints);
        Type("drive 50 0.5");
        // The waits add up, so the multiplier reads 1 at 1.9 s, 2 at 2.9 s, 4 at 8.9 s and 10 at
        // 32.9 s, each with its caption.
        foreach (var (wait, multiplier, caption) in new[] { (1.9f, 1f, ""), (1f, 2f, "Drifting! \n2 X"), (6f, 4f, "Great Drift! \n4 X"), (24f, 10f, "Drift Legend! \n10 X") })
        {
            Type("wait " + wait);
            Assert.Equal(multiplier, drift.driftMultiplier);
            Assert.Equal(caption, Text("Drift Multiplier"));
        }
        // Both Timer methods give minutes:seconds:hundredths. 125.4 s is 2 minutes, 5 seconds and
        // 40 hundredths, and 1.996 s is truncated to 01 and 99, not rounded up.
        Assert.Equal("02:05:40", drift.Timer(125.4f));
        Assert.Equal("01:15:25", Get<ScoreboardHandler>("Scoreboard").Timer(75.25f));
        Assert.Equal("00:01:99", drift.Timer(1.996f));
        Assert.Equal("00:01:99", Get<ScoreboardHandler>("Scoreboard").Timer(1.996f));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void HittingAnythingButTheRoadDropsTheOpenDrift(int level)
    {
        Drivable(level);
        // Level 2 uses the lap drift controller and level 3 the freestyle one; dynamic lets both
        // be read through the same field names.
        dynamic drift = level == 2 ? Car.GetComponent<RCCDriftController>() : (object)Car.GetComponent<RCCDriftControllerFreestyle>();
        Type("drive 50 0.5", "wait 1", "send \"Car A(Clone)\" OnCollisionEnter Road");
        Assert.True(drift.currentDriftPoints > 29f);
        // A Road hit keeps the open drift, but a Wall hit drops it. Nothing reaches
        // totalDriftPoints after the three-second close.
        Type("send \"Car A(Clone)\" OnCollisionEnter Wall", "drive 50 0", "wait 3.1");
        Assert.Equal(0f, drift.currentDriftPoints);
        Assert.Equal(0f, drift.totalDriftPoints);
    }

    [Fact]
    public void FinishWaypointCountsOnlyOnceTheLapIsUnderwayAndLapsRunToTheTarget()
    {
        Drivable(2);
        var waypoints = Get<WaypointsContainer>("Waypoints");
        waypoints.targetLapCount = 2;
        // Waypoint 0 entered before the lap is underway, and waypoint 1 entered by a Wall, both
        // leave wp at zeros.
        Type("send \"Waypoint 0\" OnTriggerEnter \"Car A(Clone)\"", "send \"Waypoint 1\" OnTriggerEnter Wall", "wait 0.1");
        Assert.Equal(new[] { 0, 0, 0, 0 }, waypoints.wp);
        // With targetLapCount 2, the first lap moves laps to 2, resets wp and shows Lap: 2/2
        // without finishing. Only the second lap shows the scoreboard.
        Lap();
        Assert.Equal(2, waypoints.laps);
        Assert.Equal(new[] { 0, 0, 0, 0 }, waypoints.wp);
        Assert.Equal("Lap: 2/2", Text("Lap Counter"));
        Assert.False(Find("Scoreboard").activeSelf);
        Lap();
        Assert.True(Find("Scoreboard").activeSelf);
    }

    [Fact]
    public void RecordsAreSavedOnlyWhenBeaten()
    {
        Drivable(2);
        // The stored drift record of 1000 and best time of 0.2 s beat this run, so both stay. The
        // stored total of 100 is beaten by the 2000 time reward and is replaced.
        PlayerPrefs.SetInt("RecordDriftPoints", 1000);
        PlayerPrefs.SetFloat("RecordFastestTime", 0.2f);
        PlayerPrefs.SetInt("RecordTotalPoints", 100);
        Lap();
        Assert.Equal(1000, PlayerPrefs.GetInt("RecordDriftPoints"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("RecordFastestTime"));
        Assert.Equal(2000, PlayerPrefs.GetInt("RecordTotalPoints"));
    }

    [Fact]
    public void AColourIsBoughtOnlyWithEnoughCoinsAndPaintsOnlyOnceOwned()
    {
        Scene(1);
        PlayerPrefs.SetInt("PlayerCoins", 900);
        // 900 coins cannot buy Green at 1000, so the coins, the price label and the red chassis
        // all stay unchanged.
        Type("send \"Main Menu\" EnableMenu \"Modification Menu\"", "wait 0.1", "send Green OnClick", "wait 0.1");
        var chassis = Car.GetComponent<ModificationApplier>().chassis.material;
        Assert.Equal(900, Coins);
        Assert.Equal("1000", Text("Green Price"));
        Assert.Equal(Color.red, chassis.color);
        Assert.Equal("UNLOCKED", Text("Black Price"));
        // Black is already unlocked, so one click paints it at once with alpha 0.8.
        Type("send Black OnClick");
        Assert.Equal(new Color(0, 0, 0, 0.8f), chassis.color);
        // Exactly 1000 coins is enough: Green is bought, coins reach 0 and OwnedColorGreen is set.
        PlayerPrefs.SetInt("PlayerCoins", 1000);
        Type("send Green OnClick");
        Assert.Equal(0, Coins);
        Assert.True(PlayerPrefs.HasKey("OwnedColorGreen"));
    }

    [Fact]
    public void ShowroomIgnoresQuickPressesAndWrapsAround()
    {
        Scene(1);
        var showroom = Get<ShowroomHandler>("Showroom");
        // PrevCar and NextCar are sent without a wait, so only the first counts, and from index 0
        // it wraps to 1.
        Type("send Showroom PrevCar", "send Showroom NextCar");
        Assert.Equal(1, showroom.carIndex);
        // After 0.6 s, NextCar is accepted and wraps from 1 back to 0, respawning Car A.
        Type("wait 0.6", "send Showroom NextCar", "wait 0.1");
        Assert.Equal(0, showroom.carIndex);
        Assert.Equal("Car A(Clone)", Car.name);
    }

    [Fact]
    public void OptionTogglesSeedMissingKeysAndFlipOnlyBetweenZeroAndOne()
    {
        Scene(1);
        PlayerPrefs.SetInt("Bloom", 2);
        // Opening Options stores LensFlare as 1 and HQLights as 0, since both keys are missing,
        // and leaves the out-of-range Bloom value of 2.
        Type("send \"Main Menu\" EnableMenu \"Options Menu\"", "wait 0.1");
        Assert.Equal((2, 1, 0), (PlayerPrefs.GetInt("Bloom"), PlayerPrefs.GetInt("LensFlare"), PlayerPrefs.GetInt("HQLights")));
        Assert.Equal(Color.white, Get<UIButton>("Lens Flare").defaultColor);
        // A click flips only 0 and 1. Bloom stays 2, LensFlare goes to 0 with a gray button and
        // HQLights goes to 1 with a white button.
        Type("send Bloom OnClick", "send \"Lens Flare\" OnClick", "send \"HQ Lights\" OnClick", "wait 0.1");
        Assert.Equal((2, 0, 1), (PlayerPrefs.GetInt("Bloom"), PlayerPrefs.GetInt("LensFlare"), PlayerPrefs.GetInt("HQLights")));
        Assert.Equal(Color.gray, Get<UIButton>("Lens Flare").defaultColor);
        Assert.Equal(Color.white, Get<UIButton>("HQ Lights").defaultColor);
    }

    [Fact]
    public void SkippingTheIntroStartsTheCountdownOnceAndTheButtonGoesWhenPressed()
    {
        Scene(2);
        // SkipIntro at 1 s shows the HUD, and DestroyButton removes the Skip Intro object. Control
        // follows 4 s later, and the red light is off 2 s after that.
        Type("wait 1", "send Gameplay SkipIntro", "send \"Skip Intro\" DestroyButton", "wait 0.1");
        Assert.True(Find("UI Root").activeSelf);
        Assert.DoesNotContain(Engine.objects, g => g.name == "Skip Intro");
        Type("wait 4");
        Assert.True(Car.GetComponent<RCCCarControllerV2>().canControl);
        Type("wait 2");
        Assert.False(Find("Red Light").activeSelf);
    }

    [Fact]
    public void PlayerInputDrivesTheWheelsOnlyWhileControlIsGiven()
    {
        Scene(2);
        var car = Car.GetComponent<RCCCarControllerV2>();
        // Full throttle and left steering do nothing before control is given.
        Type("axis Vertical 1", "axis Horizontal -1", "wait 0.1");
        Assert.Equal(0f, car.RearRightWheelCollider.motorTorque);
        // After SkipIntro and 4.1 s, the same input gives a rear torque of 1500 and a front steer
        // angle of -40.
        Type("send Gameplay SkipIntro", "wait 4.1");
        Assert.Equal(1500f, car.RearRightWheelCollider.motorTorque);
        Assert.Equal(-40f, car.FrontLeftWheelCollider.steerAngle);
    }

    [Fact]
    public void BrakeLightKeepsATailGlowWithHeadlightsOn()
    {
        Drivable(3);
        var stopLight = Find("Stop Light").GetComponent<Renderer>().material;
        Type("wait 0.1");
        // With level 3's headlights on, the stop light glows at 0.5 grey at rest, and Vertical -1
        // sets it to 0.35 grey rather than black.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), stopLight.GetColor("_EmissionColor"));
        Type("axis Vertical -1", "wait 0.1");
        Assert.Equal(new Color(0.35f, 0.35f, 0.35f), stopLight.GetColor("_EmissionColor"));
    }
}

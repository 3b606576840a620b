/*
 * Tracks drift scoring and lap time for one car and mirrors them onto UI labels. Awake finds the
 * car controller, the waypoint container and the labels by scene object name, and loads the stored
 * records. Start launches a coroutine that refreshes the labels every 0.04 s. Once startedLevel is
 * set, Update advances the timer and uses the rear-right wheel's sideways slip and the car's speed
 * to build up points for the current drift. Those points move into the total after 3 s without
 * drifting or when the level finishes, and a collision with anything off the Road layer throws
 * them away.
 */
using UnityEngine;
using System.Collections;

public class RCCDriftController : MonoBehaviour {

    RCCCarControllerV2 carController;

    private UILabel recordDriftPointsLabel;
    private UILabel totalDriftPointsLabel;
    private UILabel currentTimeLabel;
    private UILabel fastestTimeLabel;
    private UILabel driftMultiplierLabel;
    private UILabel currentDriftPointsLabel;
    private UILabel lapCounterLabel;

    WaypointsContainer wpContainer;

    public float recordDriftPoints = 0f;
    public float totalDriftPoints = 0f;
    public float fastestTime;
    public float currentDriftPoints = 0f;
    public float driftingPeriodTime = 0f;

    public float resetDriftingPeriodTime;
    internal float currentTime = 0f;

    public float driftMultiplier = 1f;
    public int lap = 1;

    int minutes;
    int seconds;
    float fraction;

    public bool startedLevel;
    public bool finishedLevel;

    void Awake() {

        carController = GetComponent<RCCCarControllerV2>();
        wpContainer = FindObjectOfType<WaypointsContainer>();
        recordDriftPointsLabel = GameObject.Find("Record Drift Points").GetComponent<UILabel>();
        totalDriftPointsLabel = GameObject.Find("Drift Points").GetComponent<UILabel>();
        currentTimeLabel = GameObject.Find("Current Time").GetComponent<UILabel>();
        fastestTimeLabel = GameObject.Find("Fastest Time").GetComponent<UILabel>();
        driftMultiplierLabel = GameObject.Find("Drift Multiplier").GetComponent<UILabel>();
        currentDriftPointsLabel = GameObject.Find("Current Drift Points").GetComponent<UILabel>();

        // The lap counter label is optional; delayedDisplay checks it for null before writing to
        // it.
        if (GameObject.Find("Lap Counter"))
            lapCounterLabel = GameObject.Find("Lap Counter").GetComponent<UILabel>();

        // The record is stored as an int and read back into a float; a missing key yields 0.
        recordDriftPoints = PlayerPrefs.GetInt("RecordDriftPoints");
        fastestTime = PlayerPrefs.GetFloat("RecordFastestTime");

    }

    void Start() {

        StartCoroutine(delayedDisplay());

    }

    void Update() {

        if (!startedLevel)
            return;

        // While finished, DriftOver runs every frame; after the first call it adds nothing,
        // because currentDriftPoints has already been reset.
        if (finishedLevel) {
            DriftOver();
            return;
        }

        currentTime += Time.deltaTime;

        WheelHit GroundHit;
        carController.RearRightWheelCollider.GetGroundHit(out GroundHit);

        float sidewaysSlip = Mathf.Abs(GroundHit.sidewaysSlip);      
        
        // A drift needs slip above 0.25 and a speed of at least 35, both measured on the same
        // frame.
        if (sidewaysSlip > .25f && carController.speed >= 35f) {

            driftingPeriodTime += Time.deltaTime;
            
            CheckDriftMultiplier();
            
            // Any drifting frame restarts the 3 s grace timer, so breaks shorter than that
            // continue the same drift.
            resetDriftingPeriodTime = 0f;
            // Points accrue at 30 per second times the multiplier; at 4x, one second of drifting
            // adds 120.
            currentDriftPoints += (driftMultiplier * 30f) * Time.deltaTime; // Drifting!
            
        } else {
            
            resetDriftingPeriodTime += Time.deltaTime;
            if (resetDriftingPeriodTime >= 3f)
                DriftOver();
                
        }

    }

    /// <summary>
    /// Maps the drift's duration to a multiplier through the thresholds 2, 8, 14, 20, 26 and 32 s,
    /// giving 1, 2, 4, 6, 8 and 10. For example, 5 s hits i=2 and gives 2x. Past 32 s no threshold
    /// matches, so the multiplier keeps its previous value of 10.
    /// </summary>
    void CheckDriftMultiplier() {

        for (int i = 0; i <= 10; i += 2)
            if (driftingPeriodTime <= i * 3f + 2f) {
                
                if (i != 0)
                    driftMultiplier = i;
                    
                else
                    driftMultiplier = 1f;
                    
                break;
                
            }

    }

    /// <summary>
    /// Formats as minutes:seconds:hundredths; 75.5 gives minutes 1, seconds 15 and fraction 7550 %
    /// 100 = 50, so "01:15:50".
    /// </summary>
    public string Timer( float time){

        minutes = (int)time / 60; //Divide the guiTime by sixty to get the minutes.

        seconds = (int)time % 60;//Use the euclidean division for the seconds.

        fraction = (time * 100) % 100;

        string text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, (int)fraction);

        return text;

    }

    /// <summary>
    /// Adds the current drift to the total and then resets the drift state.
    /// </summary>
    void DriftOver() {

        totalDriftPoints += currentDriftPoints;
        driftingPeriodTime = 0f;
        currentDriftPoints = 0f;
        driftMultiplier = 1f;

    }

    /// <summary>
    /// Drops the current drift without adding it to the total.
    /// </summary>
    void DriftFailed() {

        currentDriftPoints = 0f;
        driftingPeriodTime = 0f;
        driftMultiplier = 1f;

    }

    IEnumerator delayedDisplay() {

        while (true) {

            // Each label is compared first so its text is reassigned only when the value changes.
            if (totalDriftPointsLabel.text != "Drift Points: " + totalDriftPoints.ToString("0"))
                totalDriftPointsLabel.text = "Drift Points: " + totalDriftPoints.ToString("0");
            
            if (currentDriftPoints != 0f){

                if (currentDriftPointsLabel.text != currentDriftPoints.ToString("0"))
                    currentDriftPointsLabel.text = currentDriftPoints.ToString("0");
                    
            }else{
                
                if (currentDriftPointsLabel.text != string.Empty)
                    currentDriftPointsLabel.text = string.Empty;
                    
            }

            // CheckDriftMultiplier only produces 1, 2, 4, 6, 8 or 10, so each value above 1
            // matches exactly one caption.
            if (driftMultiplier != 1f) {

                string driftText = string.Empty;

                if (driftMultiplier == 2)
                    driftText = "Drifting! ";

                if (driftMultiplier == 4)
                    driftText = "Great Drift! ";

                if (driftMultiplier == 6)
                    driftText = "Awesome Drift! ";

                if (driftMultiplier == 8)
                    driftText = "Incredible Drift! ";

                if (driftMultiplier == 10)
                    driftText = "Drift Legend! ";

                if (driftMultiplierLabel.text != driftText + "\n" + driftMultiplier.ToString("0") + " X") {

                    driftMultiplierLabel.text = driftText + "\n" + driftMultiplier.ToString("0") + " X";
                                
                }
            }else{
                
                if (driftMultiplierLabel.text != string.Empty)
                    driftMultiplierLabel.text = string.Empty;
                    
            }

            // The running time changes on every tick, so it is written without a comparison.
            currentTimeLabel.text = Timer(currentTime);

            if (recordDriftPointsLabel.text != "Record Drift Points: " + recordDriftPoints.ToString("0"))
                recordDriftPointsLabel.text = "Record Drift Points: " + recordDriftPoints.ToString("0");

            if (fastestTimeLabel.text != "Fastest: " + Timer(fastestTime))
                fastestTimeLabel.text = "Fastest: " + Timer(fastestTime);
                    
            if (lapCounterLabel && lapCounterLabel.text != "Lap: " + wpContainer.laps.ToString("0") + "/" + wpContainer.targetLapCount)
                lapCounterLabel.text = "Lap: " + wpContainer.laps.ToString("0") + "/" + wpContainer.targetLapCount;

            // Refreshes about 25 times a second, regardless of frame rate.
            yield return new WaitForSeconds(.04f);

        }

    }

    void OnCollisionEnter(Collision col) {
        
        // Touching any object outside the Road layer counts as a failed drift.
        if (col.gameObject.layer != LayerMask.NameToLayer("Road"))
            DriftFailed ();

    }

}

/*
 * Scores drifting in a timed freestyle session. Once the level has started, each frame counts down
 * the clock and reads the rear right wheel's sideways slip, adding drift points scaled by a
 * multiplier that grows the longer the slide lasts. A drift ends after 3 seconds without sliding,
 * and its points are added to the total; hitting anything off the Road layer throws them away. A
 * coroutine refreshes the labels, which Awake finds by object name, and when time runs out the
 * last drift is banked and the freestyle handler is told the level is finished.
 */
using UnityEngine;
using System.Collections;

public class RCCDriftControllerFreestyle : MonoBehaviour {

	private RCCCarControllerV2 carController;

	private UILabel recordDriftPointsLabel;
	private UILabel totalDriftPointsLabel;
	private UILabel currentTimeLabel;
	private UILabel driftMultiplierLabel;
	private UILabel currentDriftPointsLabel;

	public float recordDriftPoints;
	public float totalDriftPoints;
	public float currentDriftPoints;
	public float driftingPeriodTime;
	public float resetDriftingPeriodTime;

	/// <summary>
	/// A three-minute session, counted down in Update.
	/// </summary>
	internal float currentTime = 180f;
	public float driftMultiplier = 1f;

	private int minutes;
	private int seconds;
	private float fraction;

	/// <summary>
	/// Until this is true, Update returns at once, so the clock does not run and no points are
	/// scored.
	/// </summary>
	public bool startedLevel;

	void Awake(){

		carController= GetComponent<RCCCarControllerV2>();
		recordDriftPointsLabel = GameObject.Find("Record Drift Points").GetComponent<UILabel>();
		totalDriftPointsLabel = GameObject.Find("Drift Points").GetComponent<UILabel>();
		currentTimeLabel= GameObject.Find("Current Time").GetComponent<UILabel>();
		driftMultiplierLabel = GameObject.Find("Drift Multiplier").GetComponent<UILabel>();
		currentDriftPointsLabel = GameObject.Find("Current Drift Points").GetComponent<UILabel>();

		// PlayerPrefs returns 0 when the key is missing; nothing in this class writes the record
		// back.
		recordDriftPoints = PlayerPrefs.GetInt("RecordDriftPoints");
	}


	void Start () {

		StartCoroutine( delayedDisplay());
	
	}
	
	void Update () {

		if(!startedLevel)
			return;

		if(currentTime <= 0){

			GameplayHandler_Freestyle gameHandler = FindObjectOfType<GameplayHandler_Freestyle>();
			DriftOver();
			gameHandler.FinishedLevel();
			// This removes only this component, not the car, and the return skips the rest of this
			// frame.
			Destroy(this);
			return;

		}

		currentTime -= Time.deltaTime;

		WheelHit hit;
		carController.RearRightWheelCollider.GetGroundHit(out hit);

		float driftAngle = Mathf.Abs(hit.sidewaysSlip);

		// A slide counts only when the slip is above 0.25 and the speed is at least 40.
		if (driftAngle > 0.25f && carController.speed >= 40) {
			
			driftingPeriodTime += Time.deltaTime;
			CheckDriftMultiplier();
			resetDriftingPeriodTime = 0f;
			
			
			// Example: at multiplier 4, one second of drifting adds 4 × 30 = 120 points.
			currentDriftPoints += driftMultiplier * 30f * Time.deltaTime;
			

		}else{

			resetDriftingPeriodTime += Time.deltaTime;
			
			// The counter is zeroed on every sliding frame, so the three seconds must be unbroken.
			if(resetDriftingPeriodTime >= 3f){
				DriftOver();
			}
		}
	}


	void CheckDriftMultiplier(){
		
		
		
		// Drift time up to 2 s gives 1, up to 8 s gives 2, then 14 → 4, 20 → 6, 26 → 8 and 32 →
		// 10; past 32 s nothing matches, so the multiplier stays at 10.
		for (int i = 0; i <= 10; i += 2)
		{
			if (driftingPeriodTime <= i * 3f + 2f)
			{
				if (i != 0)
					driftMultiplier = i;
				else
					driftMultiplier = 1;
				break;
			}
		}
	
	}

	/// <summary>
	/// Formats as minutes:seconds:hundredths; example: 75.5 gives 1, 15 and 7550 % 100 = 50, so
	/// "01:15:50".
	/// </summary>
	public string Timer(float time) {
		minutes = (int) time / 60;
		seconds = (int) time % 60;
		fraction = time*100f;
		fraction = fraction % 100;
		
		string timeText = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, (int)fraction);
		return timeText;
	}

	/// <summary>
	/// Banks the current drift into the total, then resets the drift state for the next one.
	/// </summary>
	void DriftOver(){

		totalDriftPoints += currentDriftPoints;
		driftingPeriodTime =0f;
		currentDriftPoints =0f;
		driftMultiplier = 1;

	}

	/// <summary>
	/// Resets the same state as DriftOver but without adding the points to the total.
	/// </summary>
	void DriftFailed(){
		currentDriftPoints =0f;
		driftingPeriodTime =0f;
		driftMultiplier = 1;
	}

	IEnumerator delayedDisplay(){

		while(true){

	
			
			// Each label is written only when its text would change.
			if(totalDriftPointsLabel.text != "Drift Points: " + totalDriftPoints.ToString("0")){
				totalDriftPointsLabel.text = "Drift Points: " + totalDriftPoints.ToString("0");
			}

			if(currentDriftPoints != 0){
			if(currentDriftPointsLabel.text != currentDriftPoints.ToString("0")){
				currentDriftPointsLabel.text =  currentDriftPoints.ToString("0");
			}
			}else{
				if(currentDriftPointsLabel.text != string.Empty){
					currentDriftPointsLabel.text = string.Empty;
				}
			}

			// The multiplier is only ever 1 or an even number from 2 to 10, so each shown value
			// has a title.
			if(driftMultiplier != 1){
				string title = string.Empty;
				if(driftMultiplier== 2){
					title = "Drifting! ";
					
				}
				if(driftMultiplier== 4){
					title = "Great Drift! ";
					
				}
				if(driftMultiplier== 6){
					title = "Awesome Drift! ";
					
				}
				if(driftMultiplier== 8){
					title = "Incredible Drift! ";
					
				}
				if(driftMultiplier== 10){
					title = "Drift Legend! ";
					
				}


			if(driftMultiplierLabel.text != title + "\n" + driftMultiplier.ToString("0") +" X"){
				driftMultiplierLabel.text = title + "\n"  + driftMultiplier.ToString("0") +" X" ;
			}
			}else{
				if(driftMultiplierLabel.text != string.Empty){
					driftMultiplierLabel.text = string.Empty;
				}
			}

			// The time changes every pass, so it is set without a comparison.
			currentTimeLabel.text = Timer(currentTime);

			if(recordDriftPointsLabel.text != "Record Drift Points: " + recordDriftPoints.ToString("0")){
				recordDriftPointsLabel.text = "Record Drift Points: " + recordDriftPoints.ToString("0");
			}



			// Refreshes about 25 times per second.
			yield return new WaitForSeconds(0.04f);
		}
	}

	void OnCollisionEnter(Collision col){
		
		// Contact with the road is ignored; any other collision cancels the current drift
		// unscored.
		if(col.gameObject.layer == LayerMask.NameToLayer("Road"))
			return;

		DriftFailed();

	}




}

/*
 * Fills an end-of-level scoreboard. GetValues copies the medal target times, rewards, lap times
 * and points from the scene's GameplayHandler, adds drift and time points together as total coins,
 * then writes everything to the assigned labels. Start does nothing, so GetValues must be called,
 * and a GameplayHandler with at least three medal entries must exist.
 */
using UnityEngine;

public class ScoreboardHandler : MonoBehaviour {

	public UILabel bronzeTargetTimeLabel;
	public UILabel silverTargetTimeLabel;
	public UILabel goldTargetTimeLabel;

	public UILabel bronzeTargetPointsLabel;
	public UILabel silverTargetPointsLabel;
	public UILabel goldTargetPointsLabel;

	public UILabel currentLapTimeLabel;
	public UILabel fastestLapTimeLabel;

	public UILabel currentDriftPointsLabel;
	public UILabel currentTimePointsLabel;
	public UILabel totalDriftCoinsLabel;

	public float bronzeTargetTime;
	public float silverTargetTime;
	public float goldTargetTime;

	public float bronzeTargetPoints;
	public float silverTargetPoints;
	public float goldTargetPoints;


	public float currentLapTime;
	public float fastestLapTime;

	public float currentDriftPoints;
	public float currentTimePoints;
	public float totalDriftCoins;

	void Start () {

	}

	public void GetValues(){

		GameplayHandler gameHandler = FindObjectOfType<GameplayHandler>();

		// Medal indexes 0, 1 and 2 are read as bronze, silver and gold.
		bronzeTargetTime = gameHandler.medalTimes[0];
		silverTargetTime = gameHandler.medalTimes[1];
		goldTargetTime = gameHandler.medalTimes[2];

		bronzeTargetPoints = gameHandler.medalRewards[0];
		silverTargetPoints = gameHandler.medalRewards[1];
		goldTargetPoints = gameHandler.medalRewards[2];
		
		currentLapTime = gameHandler.currentLapTime;
		fastestLapTime = gameHandler.fastestLapTime;
		currentDriftPoints = gameHandler.currentDriftPoints;
		currentTimePoints = gameHandler.currentTimePoints;
		// Example: 1200 drift points plus 300 time points make 1500 coins.
		totalDriftCoins = currentDriftPoints + currentTimePoints;
	

		DisplayScores();
	}

	void DisplayScores(){

		bronzeTargetTimeLabel.text = Timer(bronzeTargetTime);
		silverTargetTimeLabel.text = Timer(silverTargetTime);
		goldTargetTimeLabel.text = Timer(goldTargetTime);

		// The "0" format rounds each value to a whole number.
		bronzeTargetPointsLabel.text = bronzeTargetPoints.ToString("0");
		silverTargetPointsLabel.text = silverTargetPoints.ToString("0");
		goldTargetPointsLabel.text = goldTargetPoints.ToString("0");

		currentLapTimeLabel.text = Timer(currentLapTime);
		fastestLapTimeLabel.text = Timer(fastestLapTime);

		currentDriftPointsLabel.text = currentDriftPoints.ToString("0");
		currentTimePointsLabel.text = currentTimePoints.ToString("0");
		totalDriftCoinsLabel.text = totalDriftCoins.ToString("0");
	}

	/// <summary>
	/// Same minutes:seconds:hundredths format; example: 125.25 gives 2, 5 and 12525 % 100 = 25, so
	/// "02:05:25".
	/// </summary>
	public string Timer(float time) {
		float minutes = 0;
		float seconds = 0;
		float fraction = 0;
		minutes = (int) time / 60;
		seconds = (int) time % 60;
		fraction = time*100f;
		fraction = fraction % 100;

		string timeText = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, (int)fraction);
		return timeText;
	}

	
}

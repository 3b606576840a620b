using UnityEngine;

/// <summary>
/// Copies the freestyle round's drift points, and the coins they earned, into the scoreboard labels.
/// </summary>
public class ScoreboardHandlerFreestyle : MonoBehaviour {

	public UILabel currentDriftPointsLabel;
	public UILabel totalDriftCoinsLabel;

	public float currentDriftPoints;
	public float totalDriftCoins;

	public void GetValues(){

		GameplayHandler_Freestyle gameHandler = FindObjectOfType<GameplayHandler_Freestyle>();

		currentDriftPoints = gameHandler.currentDriftPoints;
		// Freestyle pays the drift points alone as coins.
		totalDriftCoins = currentDriftPoints;

		currentDriftPointsLabel.text = currentDriftPoints.ToString("0");
		totalDriftCoinsLabel.text = totalDriftCoins.ToString("0");
	}

}

/*
 * Counts laps from four waypoint flags. Each frame it sums the flags, and once all are set it adds
 * a lap and clears them. When laps exceeds targetLapCount, it reports the finish to
 * GameplayHandler and destroys itself.
 */
using UnityEngine;

public class WaypointsContainer : MonoBehaviour {

	

	/// <summary>
	/// Starts at 1, so with a target of 1, one full circuit raises it to 2 and finishes the level.
	/// </summary>
	internal int laps = 1;
	public int targetLapCount = 1;
	internal int total;
	public int[] wp;


	public bool canFinish;

	void Start () {

		wp = new int[4];



	}
	

	void Update () {
		total =0;

		for(int i =0 ; i < wp.Length ; i++){
			total += wp[i];
		}

		if(total == wp.Length){
			laps +=1;
			for(int i = 0; i < wp.Length ; i++){
				wp[i] =0;
					total =0;
			}

		}

		if(laps > targetLapCount ){
			Finished();
		}

	

	}

	public void Finished(){
		
		if(laps >= targetLapCount){
			GameplayHandler gameHandler = FindObjectOfType<GameplayHandler>();
			gameHandler.FinishedLevel();
			Destroy(gameObject);
		}
		
	}

	}

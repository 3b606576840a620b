/*
 * Spawns the car chosen in the showroom at this transform, using the saved SelectedCarIndex to
 * pick from CarList's prefabs. It adds the race or freestyle drift controller according to the
 * game type and turns headlights and trails on for night or off for day. It then gives the main
 * camera's car camera the new car to follow.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public enum time{Day,Night}
	public time _time;

	public enum GameType{Race,Free}
	public GameType _GameType;

	void Start () {

		Spawn();
	}

	void Spawn(){
		
		CarList carList = FindObjectOfType<CarList>();
		int carIndex = PlayerPrefs.GetInt("SelectedCarIndex");
		GameObject[] cars = carList.playerCars;

		

		GameObject currentCar = Instantiate(cars[carIndex], transform.position, transform.rotation) as GameObject;
		


		if(_GameType == GameType.Race){
			currentCar.AddComponent<RCCDriftController>();

		}else{
			currentCar.AddComponent<RCCDriftControllerFreestyle>();
		}


		// Driving control starts disabled, and this script never enables it.
		currentCar.GetComponent<RCCCarControllerV2>().canControl = false;

		if(_time == time.Night){
			currentCar.GetComponent<RCCCarControllerV2>().headLightsOn = true;
			TrailRenderer[] trailRenderers = currentCar.GetComponentsInChildren<TrailRenderer>();
			
			foreach(TrailRenderer obj in trailRenderers){
				
				obj.enabled = true;
				
			}
		}

		if(_time == time.Day){
			currentCar.GetComponent<RCCCarControllerV2>().headLightsOn = false;
			TrailRenderer[] trailRenderers = currentCar.GetComponentsInChildren<TrailRenderer>();
			
			foreach(TrailRenderer obj in trailRenderers){
				
				obj.enabled = false;
				
			}
		}

	

	
		
		// The main camera must carry an RCCCarCamera; it receives the car's transform, rigidbody
		// and controller.
		Camera.main.GetComponent<RCCCarCamera>().playerCar = currentCar.transform;
		Camera.main.GetComponent<RCCCarCamera>().playerRigid = currentCar.GetComponent<Rigidbody>();
		Camera.main.GetComponent<RCCCarCamera>().playerCarController = currentCar.GetComponent<RCCCarControllerV2>();

		
		
		
	}

}

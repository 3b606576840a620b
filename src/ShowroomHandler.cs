/*
 * Cycles through the player car prefabs in the menu showroom, replacing the Player-tagged car with
 * the prefab at carIndex and pointing the orientation camera at it. Next and previous wrap around
 * the list. A 0.5-second cooldown, reset after each switch, ignores rapid presses, and SelectedCar
 * saves the index to PlayerPrefs.
 */
using UnityEngine;

public class ShowroomHandler : MonoBehaviour {

	GameObject[] cars;
	GameObject currentCar;
	internal int carIndex ;
	float coolDownTime;

	void Start () {

		cars = CarList.Instance.playerCars;
	
		currentCar = GameObject.FindGameObjectWithTag("Player");
		carIndex = PlayerPrefs.GetInt("SelectedCarIndex");

		// Starting at 6 s lets the first SpawnCar pass its own cooldown check.
		coolDownTime= 6f;
		
		SpawnCar();
	}
	

	void Update () {
	
		coolDownTime += Time.deltaTime;
	}

	public void NextCar(){

	
		if(coolDownTime < 0.5f)
			return;
		
		if(carIndex < cars.Length -1){
			carIndex ++;
			
		}else{
			carIndex =0;
			
		}

		SpawnCar();
		coolDownTime = 0f;

	}

	public void PrevCar(){

	
		if(coolDownTime < 0.5f)
			return;
		
			
		if(carIndex  > 0){
			carIndex--;
		}else{
			carIndex = cars.Length -1;
		}

		SpawnCar();
		coolDownTime = 0f;

	}

	public void SpawnCar(){

		if(coolDownTime < 0.5f)
			return;
	
		currentCar = GameObject.FindGameObjectWithTag("Player");

		if(currentCar)
			Destroy(currentCar);

		currentCar = Instantiate(cars[carIndex], transform.position, transform.rotation) as GameObject;
		currentCar.AddComponent<MainMenuCarMovement>();
		FindObjectOfType<CameraOriantetionForAnimation>().FindTarget(currentCar);


	}

	public void SelectedCar(){
		PlayerPrefs.SetInt("SelectedCarIndex", carIndex);
	}

}

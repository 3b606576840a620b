/*
 * When a collider on the Vehicle layer enters, marks this waypoint's slot in the container's wp
 * array. A finish waypoint ignores entries until the container's mark total is at least its lap
 * count.
 */
using UnityEngine;


public class Waypoint :MonoBehaviour{

	public WaypointsContainer wpContainer;
	public bool isFinish;
	public int waypointNo;

	
	void Start () {
	
	}

	void OnTriggerEnter(Collider col) {

	
		if(isFinish){
		if(wpContainer.total < wpContainer.laps){
			return;
		}
		}
			
		
		if(col.gameObject.layer != LayerMask.NameToLayer("Vehicle")){
			
			return;
		}

		
		wpContainer.wp[waypointNo] =1;
		

	}

	
}

/*
 * Removes its object after 10 seconds, or at once when DestroyButton is called; the coroutine is
 * started by name so StopCoroutine can cancel it by name.
 */
using UnityEngine;
using System.Collections;

public class SkipIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {

		StartCoroutine("DestroyTimer");
	
	
	}
	
	 IEnumerator DestroyTimer(){
		yield return new WaitForSeconds(10f);

		DestroyButton();
	}

	public void DestroyButton(){

		StopCoroutine("DestroyTimer");
		Destroy(gameObject);
	}
	
}

/*
 * On click, passes this object's scene index to the scene's MainMenuHandler.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour {

	public int sceneIndex;

	void OnClick(){

		MainMenuHandler mainHandler = FindObjectOfType<MainMenuHandler>();
		mainHandler.SelectScene(sceneIndex);

	}

	void Update () {
	
	}
}

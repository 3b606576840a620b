/*
 * Zooms this object's camera with the mouse scroll wheel by changing its field of view, always
 * clamped to 20–60 degrees.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraSettings : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView - Time.deltaTime*100;
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView + Time.deltaTime*100;
		}
		// Clamping runs after the scroll change, so an overshoot snaps back in the same frame; at
		// 60 fps one forward-scroll frame subtracts about 1.67 degrees.
		if (GetComponent<Camera>().fieldOfView <= 20)
		{
			GetComponent<Camera>().fieldOfView = 20;
		}
		if (GetComponent<Camera>().fieldOfView >= 60)
		{
			GetComponent<Camera>().fieldOfView = 60;
		}
	}
}

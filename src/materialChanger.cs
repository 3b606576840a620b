/*
 * Shows five on-screen buttons, each replacing this object's renderer material with one of five
 * Inspector-assigned materials, letting the user compare finishes.
 */
using System;
using UnityEngine;

[Serializable]
public partial class materialChanger : MonoBehaviour
{
	/// <summary>
	/// Each field backs one button below; the label describes the finish expected from the assigned
	/// material.
	/// </summary>
	public Material flakesShader;
	public Material chromeShader;
	public Material metallicShader;
	public Material scratchShader;
	public Material unrealisticChromeShader;

	// Use this for initialization
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
	}

	/// <summary>
	/// Buttons share x=50 and size 300x50, stepping down 100 pixels, leaving 50-pixel gaps; the
	/// last clicked button's material remains applied.
	/// </summary>
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(50, 50, 300, 50), "Metallic with shiny flakes and rim color"))
		{
			GetComponent<Renderer>().material = flakesShader;
		}
		if (GUI.Button(new Rect(50, 150, 300, 50), "Chrome without flakes and rim color"))
		{
			GetComponent<Renderer>().material = chromeShader;
		}
		if (GUI.Button(new Rect(50, 250, 300, 50), "Metallic with mat flakes and no rim color"))
		{
			GetComponent<Renderer>().material = metallicShader;
		}
		if (GUI.Button(new Rect(50, 350, 300, 50), "Metallic with shiny scratches and rim color"))
		{
			GetComponent<Renderer>().material = scratchShader;
		}
		if (GUI.Button(new Rect(50, 450, 300, 50), "Chrome with flakes and rim color"))
		{
			GetComponent<Renderer>().material = unrealisticChromeShader;
		}
	}
}

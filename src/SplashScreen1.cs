/*
 * Fades a splash plane in after one second, then on a touch or left click fades it out and loads
 * scene 2. A coroutine in Start runs the fade-in flag; Update raises the fade-out flag, which
 * never clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public partial class SplashScreen1 : MonoBehaviour
{
	public GameObject splashPlane;

	private bool fadeIn;

	private bool fadeOut;

	public virtual IEnumerator Start()
	{
		Color color = splashPlane.GetComponent<Renderer>().material.color;
		color.a = 0;
		splashPlane.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(1f);
		fadeIn = true;
		yield return new WaitForSeconds(3f);
		fadeIn = false;
	}

	public virtual void Update()
	{
		if (Input.touchCount >= 1 || Input.GetMouseButton(0))
		{
			fadeOut = true;
		}
		// Fade-in takes precedence, so a tap during it waits for it to end; a tap in the first
		// second loads scene 2 at once, as alpha is already 0.
		if (fadeIn)
		{
			Color color = splashPlane.GetComponent<Renderer>().material.color;
			color.a += 0.01f;
			splashPlane.GetComponent<Renderer>().material.color = color;
		}
		else if (fadeOut)
		{
			Color color = splashPlane.GetComponent<Renderer>().material.color;
			color.a -= 0.01f;
			splashPlane.GetComponent<Renderer>().material.color = color;
			if (splashPlane.GetComponent<Renderer>().material.color.a <= 0)
			{
				Application.LoadLevel(2);
			}
		}
	}
}

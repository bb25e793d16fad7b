/*
 * Fades a splash plane in and then out by stepping its material's alpha each frame, then loads the
 * next scene. Start's coroutine times the phases through the two flags that Update reads: alpha
 * set to 0, a one-second wait, two seconds of fade-in, then fade-out until alpha reaches 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public partial class SplashScreen : MonoBehaviour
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
		yield return new WaitForSeconds(2f);
		fadeIn = false;
		fadeOut = true;
	}

	public virtual void Update()
	{
		if (fadeIn)
		{
			Color color = splashPlane.GetComponent<Renderer>().material.color;
			// Alpha grows by 0.01 a frame, not by time, so 100 frames take it from 0 to 1.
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
				if (PlayerPrefs.GetInt("dataEntered") == 1)
				{
					Application.LoadLevel(2);
				}
				else
				{
					Application.LoadLevel(1);
				}
			}
		}
	}
}

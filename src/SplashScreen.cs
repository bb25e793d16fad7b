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

	public SplashScreen()
	{
	}

	public virtual IEnumerator Start()
	{
		Color color = splashPlane.GetComponent<Renderer>().material.color;
		float num;
		color.a = num = 0;
		Color color2;
		splashPlane.GetComponent<Renderer>().material.color = color2 = color;
		yield return new WaitForSeconds(1f);
		fadeIn = true;
		yield return new WaitForSeconds(2f);
		fadeIn = false;
		fadeOut = true;
	}

	public virtual void Update()
	{
		bool flag = true;
		if (fadeIn == flag)
		{
			float a = splashPlane.GetComponent<Renderer>().material.color.a;
			Color color = splashPlane.GetComponent<Renderer>().material.color;
			float num;
			color.a = num = a + 0.01f;
			Color color2;
			splashPlane.GetComponent<Renderer>().material.color = color2 = color;
		}
		else if (fadeOut == flag)
		{
			float a2 = splashPlane.GetComponent<Renderer>().material.color.a;
			Color color3 = splashPlane.GetComponent<Renderer>().material.color;
			float num2;
			color3.a = num2 = a2 - 0.01f;
			Color color4;
			splashPlane.GetComponent<Renderer>().material.color = color4 = color3;
			if (!(splashPlane.GetComponent<Renderer>().material.color.a > 0))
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

	public virtual void Main()
	{
	}
}

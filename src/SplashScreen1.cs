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

	public SplashScreen1()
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
		yield return new WaitForSeconds(3f);
		fadeIn = false;
	}

	public virtual void Update()
	{
		bool flag = true;
		if (UnityEngine.Input.touchCount >= 1 || UnityEngine.Input.GetMouseButton(0))
		{
			fadeOut = true;
		}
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
				Application.LoadLevel(2);
			}
		}
	}

	public virtual void Main()
	{
	}
}

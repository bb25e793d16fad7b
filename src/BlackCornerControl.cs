/*
 * Finds the tagged corner, render and wall objects once in Start and keeps them in static fields.
 * Update waits for GameLogicScript.ReadyToFadeWall, then starts a single six-second fade of the
 * black wall toward full transparency. FadeTo is a static coroutine, so it must be started by a
 * running MonoBehaviour, as Update does here.
 */
using UnityEngine;
using System.Collections;

public class BlackCornerControl : MonoBehaviour {
	
	public static GameObject GPRender;
	
	public static GameObject GPCorner = null;
	public static GameObject BCorner;
	public static GameObject BRender;
	public static GameObject BCorner2;
	public static GameObject BRender2;
	public static GameObject BCorner3;
	public static GameObject BRender3;
	
	static Vector3 bR;
	static Vector3 tL;
	static Vector3 bL;
	static Vector3 tR;
	
	public static bool ReadyFade;
	
	public static GameObject blackWall;
	
	/// <summary>
	/// A per-instance guard, so the fade starts only on the first frame that the flag is seen set.
	/// </summary>
	bool wallFaded;
	
	static Color colorT;
	
	// Use this for initialization
	void Start () {
		
		GPCorner = GameObject.FindGameObjectWithTag ("GPCorner");
		
		GPRender = GameObject.FindGameObjectWithTag ("GPRender");
		
		BCorner = GameObject.FindGameObjectWithTag("BCorner");
		BRender = GameObject.FindGameObjectWithTag ("BRender");
		
		BCorner2= GameObject.FindGameObjectWithTag("BCorner2");
		BRender2 = GameObject.FindGameObjectWithTag ("BRender2");
		
		BCorner3 = GameObject.FindGameObjectWithTag("BCorner3");
		BRender3 = GameObject.FindGameObjectWithTag ("BRender3");
		
		blackWall = GameObject.FindGameObjectWithTag("Black Wall");
	}
	
	public static void ShowCorners(){
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// The flag is checked every frame, but wallFaded makes the coroutine start just once.
		if(GameLogicScript.ReadyToFadeWall == true && wallFaded == false){
		
			StartCoroutine(FadeTo(0f, 6f, blackWall));
			
			wallFaded = true;
		}
	}
	
	public static IEnumerator FadeTo(float aValue, float aTime, GameObject render){
		
		// The start alpha is read once, so the lerp always runs from the alpha the material had
		// when the fade began.
		float alpha = render.GetComponent<Renderer>().material.color.a;
		
		// t rises by the fraction of aTime that each frame covers; with aTime 6 at 60 frames per
		// second, each step is about 0.0028, so the loop runs for about 360 frames.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime) {
			// RGB is forced to black, and only alpha is interpolated.
			Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
			render.GetComponent<Renderer>().material.color = newColor;
			yield return null;
		}
	}
}

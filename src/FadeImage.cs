/*
 * Drives a splash image: it starts invisible, fades in after one second, and then fades out. When
 * it is transparent, the next scene is picked from the saved Language value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour {
	
	public Image splashImage;
	
	bool fadeIn;
	bool fadeOut;

	// Use this for initialization
	void Start () {
		splashImage.color = new Color(splashImage.color.r, splashImage.color.g, splashImage.color.b, 0);
		// FadeTimer only flips the flags, and Update does the per-frame alpha change.
		StartCoroutine("FadeTimer");
	}
	
	IEnumerator FadeTimer(){
		yield return new WaitForSeconds(1);
		fadeIn = true;
		yield return new WaitForSeconds(2);
		fadeIn = false;
		fadeOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (fadeIn) {
			// The alpha changes by 0.01 per frame, not per second, so the fade speed depends on
			// the frame rate.
			splashImage.color = new Color(splashImage.color.r, splashImage.color.g, splashImage.color.b, splashImage.color.a + 0.01f);
		}
		else if(fadeOut){
			splashImage.color = new Color(splashImage.color.r, splashImage.color.g, splashImage.color.b, splashImage.color.a - 0.01f);
			
			if(splashImage.color.a <= 0){
				
				// GetInt returns 0 for a missing key, so a first launch goes to language
				// selection; 1 means English and 2 means Spanish.
				if (PlayerPrefs.GetInt ("Language") != 1 && PlayerPrefs.GetInt ("Language") != 2) {
					Debug.Log ("Language - not set before!");
					Application.LoadLevel("SelectLanguageScene");
				}
				
				else if (PlayerPrefs.GetInt ("Language") == 1) {
					Debug.Log ("Language - English!");
					Application.LoadLevel("GooglePlayLoginScene");
				}
				
				else if (PlayerPrefs.GetInt ("Language") == 2) {
					Debug.Log ("Language - Spanish!");
					Application.LoadLevel("GooglePlayLoginSceneSpanish");
				}
				
			}
		}
	}
}

/*
 * Shows the static wave count only during "ShowingResume", and hides the Text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveGUIScript : MonoBehaviour {

	int currentWave;
	GameLogicScript gLS;
	Text ourText;

	// Use this for initialization
	void Start () {
		gLS = GameObject.Find ("WorldLogic").GetComponent<GameLogicScript> ();
		ourText = gameObject.GetComponent<Text> ();


	}

	void Update() {

		if (gLS.GameState == "ShowingResume") {
			ourText.enabled = true;
			currentWave = GameLogicScript.wave;

			// A saved value of 2 selects the "Ola" label; any other value, including the default 0
			// when nothing is saved, selects "Wave".
			if (PlayerPrefs.GetInt("Language") == 2){
				ourText.text = "Ola: " + currentWave;
			} else {
				ourText.text = "Wave: " + currentWave;
			}
				

		} else {
			ourText.enabled = false;

		}

	}

       
}

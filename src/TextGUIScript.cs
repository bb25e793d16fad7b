/*
 * Shows this Text only while the GameLogicScript on WorldLogic reports the "ShowingResume" state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextGUIScript : MonoBehaviour {

	GameLogicScript gLS;
	Text ourText;

	// Use this for initialization
	void Start () {
		gLS = GameObject.Find ("WorldLogic").GetComponent<GameLogicScript> ();
		ourText = gameObject.GetComponent<Text> ();
		// Hidden at start until Update first sees that state.
		ourText.enabled = false;


	}

	void Update() {

		if (gLS.GameState == "ShowingResume") {
			ourText.enabled = true;

		}
		if (gLS.GameState != "ShowingResume") {
			ourText.enabled = false;

		}

	}

       
}

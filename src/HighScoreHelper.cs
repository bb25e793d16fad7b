/*
 * Shows a status line under the high-score table each frame, but only while the game logic state
 * is ShowingHighScores or ShowingGameOver. The message comes from the rank that
 * HighScoresGUIScript last stored in JustSetScoreNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreHelper : MonoBehaviour {

	HighScoresGUIScript hsGUIScript;
	GameLogicScript gLS;

	Text ourText;

	// Use this for initialization
	void Start () {
		hsGUIScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		ourText = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gLS.GameState == "ShowingHighScores" || gLS.GameState == "ShowingGameOver"){
			ourText.enabled = true;
			// Ranks 1 to 5 give the new-high-score message and -1 gives the plain score. A value
			// of 0 means no score has been submitted yet, so the text is left as it was.
			if(hsGUIScript.JustSetScoreNumber != 0 && hsGUIScript.JustSetScoreNumber != -1){
				ourText.text = "New High Score: " + hsGUIScript.score + "! Please Wait...";
			} else if(hsGUIScript.JustSetScoreNumber == -1){
				ourText.text = "Your Score: " + hsGUIScript.score + "! Please Wait...";
			}
		} else {
			ourText.enabled = false;
		}
	}
}

/*
 * Shows the player's score in a UI Text, re-checked every frame against the game state in
 * GameLogicScript. While the game is resumed, it shows the live static score. At game over, it
 * shows the score held by HighScoresGUIScript, worded by JustSetScoreNumber. In any other state
 * the text is hidden. A Language setting of 2 selects the Spanish strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGUIScript : MonoBehaviour {

    HighScoresGUIScript hsGUIScript;
    int currentScore;
    GameLogicScript gLS;

    private Text ourText;

	// Use this for initialization
	void Start () {

        // Both objects are looked up once, by tag and by name, and must exist in the scene before
        // Start, or Update will throw.
        hsGUIScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
        gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();

        ourText = gameObject.GetComponent<Text>();

    }
    
    // Update is called once per frame
    void Update () {
	
        if (gLS.GameState == "ShowingResume")
        {
            ourText.enabled = true;

            currentScore = GameLogicScript.score;

            if (PlayerPrefs.GetInt("Language") == 2)
            {
                ourText.text = "Puntuación: " + currentScore.ToString();
            }
            else
            {
                ourText.text = "Score: " + currentScore.ToString();
            }

         }
        else if (gLS.GameState == "ShowingGameOver")
        {
            ourText.enabled = true;


            //if not 0, means we set a new high score for this player and are waiting
            if (hsGUIScript.JustSetScoreNumber != 0 && hsGUIScript.JustSetScoreNumber != -1)
            {
                if (PlayerPrefs.GetInt("Language") == 2)
                {
                    ourText.text = "Nuevo Record: " + hsGUIScript.score + "! Por Favor Espere...";
                }
                else
                {
                    ourText.text = "New Record: " + hsGUIScript.score + "! Please Wait...";
                }

            }
            else if (hsGUIScript.JustSetScoreNumber == -1)
            {
                if (PlayerPrefs.GetInt("Language") == 2)
                {
                    ourText.text = "Tu Puntuación: " + hsGUIScript.score + "! Por Favor Espere...";
                }
                else
                {
                    ourText.text = "Your Score: " + hsGUIScript.score + "! Please Wait...";
                }
            }

        }
        else
        {
            ourText.enabled = false;
        }
	
	}
}

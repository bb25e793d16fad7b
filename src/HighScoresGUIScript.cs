/*
 * Keeps a five-place local high-score table in PlayerPrefs under the keys AB1 to AB5 and shows it
 * through a title Text plus five tagged Text objects. SetScore is the entry point after a game: it
 * inserts the score into the table, records its rank, redraws the labels and posts to the
 * leaderboard when signed in. Update shows or hides all six labels every frame from the game logic
 * state, so that state decides what stays visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HighScoresGUIScript : MonoBehaviour {

	//Text Variables
	public int score;
	/// <summary>
	/// Rank of the last submitted score: 1 to 5 for its slot in the table, or -1 when it fell below
	/// the fifth entry. HighScoreHelper reads this to pick its message.
	/// </summary>
	public int JustSetScoreNumber;

	//New Text Variables
	Text scoreTitle;
	Text score1;
	Text score2;
	Text score3;
	Text score4;
	Text score5;

	bool scoreSet;
	PlayServicesHandler ourPlayHandler;
	GameLogicScript gLS;

	public void HideScores(){
		scoreTitle.enabled = false;
		score1.enabled = false;
		score2.enabled = false;
		score3.enabled = false;
		score4.enabled = false;
		score5.enabled = false;
	}

	public void SetScore(int newScore){
		score = newScore;
		SetHighScore();
	}
		
	/// <summary>
	/// Looks objects up by name and tag, so WorldLogic, PlayServicesHandlerPrefab and the active
	/// Score1 to Score5 objects must exist when this runs.
	/// </summary>
	void Awake () {
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();

		scoreTitle = gameObject.GetComponent<Text>();
		score1 = GameObject.FindGameObjectWithTag("Score1").GetComponent<Text>();
		score2 = GameObject.FindGameObjectWithTag("Score2").GetComponent<Text>();
		score3 = GameObject.FindGameObjectWithTag("Score3").GetComponent<Text>();
		score4 = GameObject.FindGameObjectWithTag("Score4").GetComponent<Text>();
		score5 = GameObject.FindGameObjectWithTag("Score5").GetComponent<Text>();
		// Replaces the scene's placeholder text with an empty-slot message. A PlayerPrefs Language
		// value of 1 picks English; any other value, including 0 when the key is unset, picks the
		// other-language text.
		if(score1.text == "SCORE 1"){
			// Determine current Language
			if(PlayerPrefs.GetInt("Language") == 1){
				score1.text = "1: NO SCORE SET!";
			}else{
				score1.text = "1: NO CUENTA CON TODO!";
			}
		}
		if(score2.text == "SCORE 2"){
			// Determine current Language
			if(PlayerPrefs.GetInt("Language") == 1){
				score2.text = "2: NO SCORE SET!";
			}else{
				score2.text = "2: NO CUENTA CON TODO!";
			}
		}
		if(score3.text == "SCORE 3"){
			// Determine current Language
			if(PlayerPrefs.GetInt("Language") == 1){
				score3.text = "3: NO SCORE SET!";
			}else{
				score3.text = "3: NO CUENTA CON TODO!";
			}
		}
		if(score4.text == "SCORE 4"){
			// Determine current Language
			if(PlayerPrefs.GetInt("Language") == 1){
				score4.text = "4: NO SCORE SET!";
			}else{
				score4.text = "4: NO CUENTA CON TODO!";
			}
		}
		if(score5.text == "SCORE 5"){
			// Determine current Language
			if(PlayerPrefs.GetInt("Language") == 1){
				score5.text = "5: NO SCORE SET!";
			}else{
				score5.text = "5: NO CUENTA CON TODO!";
			}
		}

		scoreTitle.enabled = false;
		score1.enabled = false;
		score2.enabled = false;
		score3.enabled = false;
		score4.enabled = false;
		score5.enabled = false;

		scoreSet = false;

		ourPlayHandler = GameObject.Find("PlayServicesHandlerPrefab").GetComponent<PlayServicesHandler>();
	}

	/// <summary>
	/// Because this runs every frame, labels enabled by SetHighScore or ShowHighScores are hidden
	/// again on the next frame outside the two display states.
	/// </summary>
	void Update () {
		if(gLS.GameState == "ShowingHighScores" || gLS.GameState == "ShowingGameOver"){
			scoreTitle.enabled = true;
			score1.enabled = true;
			score2.enabled = true;
			score3.enabled = true;
			score4.enabled = true;
			score5.enabled = true;
		} else if(gLS.GameState != "ShowingHighScores" && gLS.GameState != "ShowingGameOver"){
			scoreTitle.enabled = false;
			score1.enabled = false;
			score2.enabled = false;
			score3.enabled = false;
			score4.enabled = false;
			score5.enabled = false;
		}

	}

	/// <summary>
	/// All five entries are read before any write, because each branch shifts lower entries down
	/// one slot and would otherwise read values it has already overwritten. Missing keys read as 0,
	/// so an empty table puts any non-negative score at rank 1.
	/// </summary>
	void SetHighScore(){

		int currentHS1 = PlayerPrefs.GetInt("AB1");
		int currentHS2 = PlayerPrefs.GetInt("AB2");
		int currentHS3 = PlayerPrefs.GetInt("AB3");
		int currentHS4 = PlayerPrefs.GetInt("AB4");
		int currentHS5 = PlayerPrefs.GetInt("AB5");
		// Ties rank above the existing entry. Example: with a table of 500, 400, 300, 200, 100 and
		// a score of 350, the first two tests fail and 350 >= 300 holds. AB3 becomes 350, AB4
		// becomes 300 and AB5 becomes 200; the old 100 drops out and the rank is 3.
		if(score >= currentHS1){
			
			PlayerPrefs.SetInt("AB1", score);
			PlayerPrefs.SetInt("AB2", currentHS1);
			PlayerPrefs.SetInt("AB3", currentHS2);
			PlayerPrefs.SetInt("AB4", currentHS3);
			PlayerPrefs.SetInt("AB5", currentHS4);
			JustSetScoreNumber = 1;
			scoreSet = true;
		}else if(score < currentHS1 && score >= currentHS2){
			

			PlayerPrefs.SetInt("AB2", score);
			PlayerPrefs.SetInt("AB3", currentHS2);
			PlayerPrefs.SetInt("AB4", currentHS3);
			PlayerPrefs.SetInt("AB5", currentHS4);
			JustSetScoreNumber = 2;
			scoreSet = true;
		}else if(score < currentHS1 && score < currentHS2 && score >= currentHS3){
			
			
			PlayerPrefs.SetInt("AB3", score);
			PlayerPrefs.SetInt("AB4", currentHS3);
			PlayerPrefs.SetInt("AB5", currentHS4);
			JustSetScoreNumber = 3;
			scoreSet = true;
		}else if(score < currentHS1 && score < currentHS2 && score < currentHS3 && score >= currentHS4){
			

			PlayerPrefs.SetInt("AB4", score);
			PlayerPrefs.SetInt("AB5", currentHS4);
			JustSetScoreNumber = 4;
			scoreSet = true;
		}else if(score < currentHS1 && score < currentHS2 && score < currentHS3 && score < currentHS4 && score >= currentHS5){
			

			PlayerPrefs.SetInt("AB5", score);
			JustSetScoreNumber = 5;
			scoreSet = true;
		}else if(score < currentHS5){
			
			JustSetScoreNumber = -1;
			scoreSet = true;
		}

		AssignScores();

		scoreTitle.enabled = true;
		score1.enabled = true;
		score2.enabled = true;
		score3.enabled = true;
		score4.enabled = true;
		score5.enabled = true;

		GameLogicScript.score = score;

		// The leaderboard post is made only when PlayServicesHandler reports LoggedIn, and the
		// coroutine below delays it by two seconds.
		if(ourPlayHandler.LoggedIn){
			StartCoroutine(LeaderboardPost(score));
		}
	}

	/// <summary>
	/// The parameter hides the score field, so the value posted is the one passed when the
	/// coroutine started.
	/// </summary>
	IEnumerator LeaderboardPost(int score){
		yield return new WaitForSeconds(2.0f);
		ourPlayHandler.PostHighScore(score);
	
	}

	public void ShowHighScores(){
		AssignScores();
		
		scoreTitle.enabled = true;
		score1.enabled = true;
		score2.enabled = true;
		score3.enabled = true;
		score4.enabled = true;
		score5.enabled = true;
	}

	/// <summary>
	/// A stored 0 counts as an empty slot, so a real score of 0 shows the no-score message. Here
	/// the language comes from LanguageHandler.LanguageSelected, where "2" picks the other-language
	/// text.
	/// </summary>
	void AssignScores(){
		int currentHS1 = PlayerPrefs.GetInt("AB1");
		int currentHS2 = PlayerPrefs.GetInt("AB2");
		int currentHS3 = PlayerPrefs.GetInt("AB3");
		int currentHS4 = PlayerPrefs.GetInt("AB4");
		int currentHS5 = PlayerPrefs.GetInt("AB5");

		if(currentHS1 != 0){
			score1.text = "1: " + currentHS1;
		}else if(LanguageHandler.LanguageSelected == "2"){
			score1.text = "1: NO CUENTA CON TODO!";
		}else{
			score1.text = "1: NO SCORE SET!";
		}
		if(currentHS2 != 0){
			score2.text = "2: " + currentHS2;
		}else if(LanguageHandler.LanguageSelected == "2"){
			score2.text = "2: NO CUENTA CON TODO!";
		}else{
			score2.text = "2: NO SCORE SET!";
		}
		if(currentHS3 != 0){
			score3.text = "3: " + currentHS3;
		}else if(LanguageHandler.LanguageSelected == "2"){
			score3.text = "3: NO CUENTA CON TODO!";
		}else{
			score3.text = "3: NO SCORE SET!";
		}
		if(currentHS4 != 0){
			score4.text = "4: " + currentHS4;
		}else if(LanguageHandler.LanguageSelected == "2"){
			score4.text = "4: NO CUENTA CON TODO!";
		}else{
			score4.text = "4: NO SCORE SET!";
		}
		if(currentHS5 != 0){
			score5.text = "5: " + currentHS5;
		}else if(LanguageHandler.LanguageSelected == "2"){
			score5.text = "5: NO CUENTA CON TODO!";
		}else{
			score5.text = "5: NO SCORE SET!";
		}
	}
}

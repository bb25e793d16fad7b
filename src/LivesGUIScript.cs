/*
 * Shows up to five life icons while the game logic state is ShowingResume, lighting icons 1
 * through numberOfLives in order, and hides them all in any other state. The first time five lives
 * are shown, it also unlocks an achievement through PlayServicesHandler. A PlayerPrefs flag keeps
 * that unlock from firing again across sessions.
 */
using UnityEngine;

public class LivesGUIScript : MonoBehaviour {

	GameObject lifeIcon1;
	GameObject lifeIcon2;
	GameObject lifeIcon3;
	GameObject lifeIcon4;
	GameObject lifeIcon5;
	PlayServicesHandler ourPlayHandler;
	GameLogicScript gLS;

	// Use this for initialization
	void Start () {
		gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
		ourPlayHandler = GameObject.Find("PlayServicesHandlerPrefab").GetComponent<PlayServicesHandler>();


		// FindGameObjectWithTag only finds active objects, so all five icons must be looked up
		// before they are deactivated below. A later lookup would find nothing.
		lifeIcon1 = GameObject.FindGameObjectWithTag("LifeIcon1");
		lifeIcon2 = GameObject.FindGameObjectWithTag("LifeIcon2");
		lifeIcon3 = GameObject.FindGameObjectWithTag("LifeIcon3");
		lifeIcon4 = GameObject.FindGameObjectWithTag("LifeIcon4");
		lifeIcon5 = GameObject.FindGameObjectWithTag("LifeIcon5");

		lifeIcon1.active = false;
		lifeIcon2.active = false;
		lifeIcon3.active = false;
		lifeIcon4.active = false;
		lifeIcon5.active = false;
	}

	// Update is called once per frame
	void Update () {
		if(gLS.GameState == "ShowingResume"){
			// Each count from 0 to 5 has its own branch. A count outside that range matches none
			// of them, and the icons keep whatever state they had on the previous frame.
			if(GameLogicScript.numberOfLives == 0){
				lifeIcon1.active = false;
				lifeIcon2.active = false;
				lifeIcon3.active = false;
				lifeIcon4.active = false;
				lifeIcon5.active = false;
			}
			if(GameLogicScript.numberOfLives == 1){
				lifeIcon1.active = true;
				lifeIcon2.active = false;
				lifeIcon3.active = false;
				lifeIcon4.active = false;
				lifeIcon5.active = false;
			}
			if(GameLogicScript.numberOfLives == 2){
				lifeIcon1.active = true;
				lifeIcon2.active = true;
				lifeIcon3.active = false;
				lifeIcon4.active = false;
				lifeIcon5.active = false;
			}
			if(GameLogicScript.numberOfLives == 3){
				lifeIcon1.active = true;
				lifeIcon2.active = true;
				lifeIcon3.active = true;
				lifeIcon4.active = false;
				lifeIcon5.active = false;
			}
			if(GameLogicScript.numberOfLives == 4){
				lifeIcon1.active = true;
				lifeIcon2.active = true;
				lifeIcon3.active = true;
				lifeIcon4.active = true;
				lifeIcon5.active = false;
			}
			if(GameLogicScript.numberOfLives == 5){
				lifeIcon1.active = true;
				lifeIcon2.active = true;
				lifeIcon3.active = true;
				lifeIcon4.active = true;
				lifeIcon5.active = true;
				// The flag is checked every frame at five lives, so the unlock call is made once
				// and then skipped for good once GotFullLives is stored as 1.
				if(PlayerPrefs.GetInt("GotFullLives") != 1){
					ourPlayHandler.AchievementUnlock("FULL_LIVES_ACHIEVEMENT_ID");
					PlayerPrefs.SetInt("GotFullLives", 1);
				}
			}

		} else {
			lifeIcon1.active = false;
			lifeIcon2.active = false;
			lifeIcon3.active = false;
			lifeIcon4.active = false;
			lifeIcon5.active = false;
		}
	}
}

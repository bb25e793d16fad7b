/*
 * Runs the sign-in screen and keeps its object alive across scene loads. Start reads the saved
 * prefs "dataEntered" and "LogIntoPlay": when both are 1 it hides the prompt and authenticates at
 * once, otherwise it shows the yes/no choice. Once PlayerLoggedIn is true, Update starts a
 * three-second timer that loads the next scene. NoSelected goes to that scene straight away,
 * without signing in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LoginScreenScript : MonoBehaviour {
	
	PlayServicesHandler ourServicesHandler;
	
	public string LoginState = "AwaitingEntry"; //AwaitingEntry, AutoLogin, LoadCountdown
	public bool PlayerLoggedIn;
	
	private Image loginImage;
	private Image loadingImage;
	
	private Button yesButton;
	private Button noButton;
	
	private Image yesButtonRenderer;
	private Image noButtonRenderer;
	
	// Use this for initialization
	void Start () {
		
		// This keeps the object, with its PlayServicesHandler, alive after the scene changes.
		DontDestroyOnLoad(gameObject);
		
		ourServicesHandler = gameObject.GetComponent<PlayServicesHandler>();
		
		loginImage = GameObject.Find ("PlayImage").GetComponent<Image> ();
		loadingImage = GameObject.Find ("LoadingImage").GetComponent<Image> ();
		yesButton = GameObject.Find ("YesButton").GetComponent<Button> ();
		noButton = GameObject.Find ("NoButton").GetComponent<Button> ();
		
		yesButtonRenderer = yesButton.gameObject.GetComponent<Image> ();
		noButtonRenderer = noButton.gameObject.GetComponent<Image> ();
		
		if(PlayerPrefs.GetInt ("dataEntered") == 1){
			
			
			if(PlayerPrefs.GetInt("LogIntoPlay") == 1){
				
				// AutoLogin makes YesSelected ignore later presses, so Authenticate is not started
				// twice.
				LoginState = "AutoLogin";
				
				loadingImage.enabled = true;
				loginImage.enabled = false;
				
				yesButton.enabled = false;
				yesButtonRenderer.enabled = false;
				noButton.enabled = false;
				noButtonRenderer.enabled = false;
				
				ourServicesHandler.Authenticate();
			}
			else{
				loginImage.enabled = true;
				
				yesButtonRenderer.enabled = true;
				noButtonRenderer.enabled = true;

				yesButton.enabled = true;
				noButton.enabled = true;
			}
		}
		else{
			
			loginImage.enabled = true;
			
			yesButtonRenderer.enabled = true;
			noButtonRenderer.enabled = true;
			
			yesButton.enabled = true;
			noButton.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Switching to LoadCountdown in the same step makes the timer start only once, however
		// long PlayerLoggedIn stays true.
		if(PlayerLoggedIn == true && LoginState != "LoadCountdown"){
			LoginState = "LoadCountdown";
			StartCoroutine("LoadLevelTimer");
		}
	}
	
	IEnumerator LoadLevelTimer(){
		
		yield return new WaitForSeconds(3);

			// Returning players go to the game scene, while first-time players get the tutorial
			// and are marked so that later runs skip it. Language 1 picks English, and any other
			// value picks Spanish.
			if (PlayerPrefs.GetInt ("dataEntered") == 1) {
				if (PlayerPrefs.GetInt ("Language") == 1) {
					Application.LoadLevel ("ReleaseSceneNew");
				}
				else{
					Application.LoadLevel ("ReleaseSceneSpanish");
				}
			}
			else{
				if (PlayerPrefs.GetInt ("Language") == 1) {
					Application.LoadLevel ("TutorialScene");
					PlayerPrefs.SetInt ("dataEntered", 1);
				}
				else{
					Application.LoadLevel ("TutorialSceneSpanish");
					PlayerPrefs.SetInt ("dataEntered", 1);
				}
		}
	}
	
	public void YesSelected(){
		

		if(LoginState != "AutoLogin"){
			ourServicesHandler.Authenticate();
			
			loadingImage.enabled = true;
			loginImage.enabled = false;
			
			yesButton.enabled = false;
			yesButtonRenderer.enabled = false;
			noButton.enabled = false;
			noButtonRenderer.enabled = false;

			// This is saved so that later launches with dataEntered set take the AutoLogin path in
			// Start.
			PlayerPrefs.SetInt("LogIntoPlay", 1);
		}
	}
	
	public void NoSelected(){
		
		// This uses the same routing as LoadLevelTimer, but without the delay, and it leaves
		// LogIntoPlay unchanged.
		if (PlayerPrefs.GetInt ("dataEntered") == 1) {
			if (PlayerPrefs.GetInt ("Language") == 1) {
				Application.LoadLevel ("ReleaseSceneNew");
			}
			else{
				Application.LoadLevel ("ReleaseSceneSpanish");
			}
		}
		else{
			if (PlayerPrefs.GetInt ("Language") == 1) {
				Application.LoadLevel ("TutorialScene");
				PlayerPrefs.SetInt ("dataEntered", 1);
			}
			else{
				Application.LoadLevel ("TutorialSceneSpanish");
				PlayerPrefs.SetInt ("dataEntered", 1);
			}
		}
	}
}

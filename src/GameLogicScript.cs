/*
 * Runs the menus and the play loop of an asteroid shooter in Unity. Awake spawns the player ship
 * parked outside the play area and caches every tagged button and image. Button callbacks mostly
 * just set the string GameState. Each Update then reads GameState and currentLevel and calls
 * HideElements to switch whole UI groups on or off. During play, Update spawns a wave whenever no
 * asteroid remains, watches the ship's Alive flag to time respawns and game over, and calls Start
 * to reset to the main menu. Score, wave and lives are static so other scripts share them, and the
 * music and sound toggles persist through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLogicScript : MonoBehaviour 
{
	public static GameLogicScript Instance = null;
	/// <summary>
	/// Found by tag in Awake; it opens the leaderboard and achievements and supplies the LoggedIn
	/// flag checked on the high-scores screen.
	/// </summary>
	PlayServicesHandler ourPlayHandler;

	public GameObject PlayerShip;
	public GameObject JoystickObject;
	public GameObject HugeAsteroid, LargeAsteroid;
	/// <summary>
	/// Set by tag lookup in Awake and shared statically with other scripts.
	/// </summary>
	public static GameObject mainCam, blackWall;

	public Texture2D LifeIcon;
	public Material MusicOn, MusicOff, SFXOn, SFXOff;
	public Material ButtonControlOn;
	public Material TiltControlOn, JoystickControlOn;

	public AudioClip GameOver;

	/// <summary>
	/// Seconds between the ship dying and its respawn; gameOverTime replaces it when the death
	/// leaves no lives.
	/// </summary>
	public float respawnTime;
	public float gameOverTime;

	/// <summary>
	/// AddPoints adds to score, each spawned wave adds one to wave, and Update clamps numberOfLives
	/// to at most 5 every frame.
	/// </summary>
	public static int score, wave, numberOfLives;

	/// <summary>
	/// True on menus, pause, high scores and game over; on the frame it drops to false, Update
	/// hides the banner once.
	/// </summary>
	public static bool drawAds;
	public static bool ReadyToFadeWall;
	public static bool GameStarted;
	private GameObject yourShip;
	private GameObject unityWatermark;
	private bool buttonEnabledNotSet = true;
	private bool gameOverShowing;
	/// <summary>
	/// Holds the previous frame's Alive value, so a death is handled once, on the alive-to-dead
	/// change, rather than every frame.
	/// </summary>
	private bool bPlayerExistedLastUpdate;


	public string Language = "English";
	public bool SFXEnabled = true;
	public bool MusicEnabled = true;
	private bool bPlayerExists;
	/// <summary>
	/// Latches after the pause button is first shown in play so that block runs once; game over
	/// clears it.
	/// </summary>
	private bool pOnScreen;
	/// <summary>
	/// Keeps the score from being submitted more than once per game; Start clears it.
	/// </summary>
	private bool ScoreSet;
	/// <summary>
	/// While set, Update raises the music volume a little each frame until it reaches maxVol.
	/// </summary>
	private bool raiseVolume;
	private float maxVol = 0.4f;

	/// <summary>
	/// Zero means the menus are showing; PlayButtonHit sets 1, and every wave spawn adds one, so it
	/// also sets wave size.
	/// </summary>
	private int currentLevel;
	private Vector3 spawnLocation = Vector3.zero;
	private float respawnTimer;
	
	/// <summary>
	/// Compared as exact strings: ShowingMain, ShowingSetup, ShowingAbout, ShowingHelp,
	/// ShowingHighScores, ShowingResume (playing), ShowingPause, ShowingGameOver and ShowingQuit; a
	/// misspelt value matches no branch.
	/// </summary>
	public string GameState = "ShowingMain";

	private Image playButtonRenderer;
	private Button playButton;

	private Image setupButtonRenderer;
	private Button setupButton;

	private Image aboutButtonRenderer;
	private Button aboutButton;

	private Image helpButtonRenderer;
	private Button helpButton;

	private Image highScoresButtonRenderer;
	private Button highScoresButton;

	private Image quitButtonRenderer;
	private Button quitButton;

	private Image pauseButtonRenderer;
	private Button pauseButton;

	private Image resumeButtonRenderer;
	private Button resumeButton;

	private Image musicButtonONRenderer;
	private Image musicButtonOFFRenderer;
	private Button musicButtonON;
	private Button musicButtonOFF;

	private Image soundEffectsButtonONRenderer;
	private Image soundEffectsButtonOFFRenderer;
	private Button soundEffectsButtonON;
	private Button soundEffectsButtonOFF;

	private Image fireButtonRenderer;
	private Button fireButton;

	private Image mainMenuButtonRenderer;
	private Button mainMenuButton;

	private Image leaderboardsButtonRenderer;
	private Button leaderboardsButton;

	private Image achievementsButtonRenderer;
	private Button achievementsButton;

	private Image aboutImage;
	private Image helpImage;
	private Image asteroidBusterImage;
	private Image allabexLogoImage;
	private Image versionTextImage;

	private Image GP_CornerImage;
	private Image B_CornerImage, B_Corner2Image, B_Corner3Image;

	private Image warningImage;
	private Image gameOverImage;
	private ShipScript ourShipScript;

	public ShipScript GetShipScript()
	{
		return ourShipScript;
	}

	private ButtonScript ourButtonScript;

	private GameObject shipActual;

	/// <summary>
	/// The first play-mode Update spawns the ship when this is false; the menu branch clears it, so
	/// each new game respawns once.
	/// </summary>
	private bool playerFirstSpawnComplete;

	void Awake()
	{
		// The ship is parked at x = -55 with its script disabled until RespawnPlayer moves it to
		// the origin and enables it.
		shipActual = Instantiate(PlayerShip, new Vector3(-55,0,0), Quaternion.identity) as GameObject;
		ourButtonScript = gameObject.GetComponent<ButtonScript>();
		ourShipScript = shipActual.GetComponent<ShipScript>();
		ourShipScript.enabled = false;
		ourPlayHandler = GameObject.FindGameObjectWithTag("PlayHandler").GetComponent<PlayServicesHandler>();

		drawAds = true;

		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		blackWall = GameObject.FindGameObjectWithTag("Black Wall");
		unityWatermark = GameObject.Find("UnityWatermark");

		// Each tag must exist on an object in the scene, or GetComponent runs on a null result and
		// Awake throws.
		playButton = GameObject.FindGameObjectWithTag("Play Button").GetComponent<Button>();
		setupButton = GameObject.FindGameObjectWithTag("Setup Button").GetComponent<Button>();
		aboutButton = GameObject.FindGameObjectWithTag("About Button").GetComponent<Button>();
		helpButton = GameObject.FindGameObjectWithTag("Help Button").GetComponent<Button>();
		highScoresButton = GameObject.FindGameObjectWithTag("High Scores Button").GetComponent<Button>();
		quitButton = GameObject.FindGameObjectWithTag("Quit Button").GetComponent<Button>();
		pauseButton = GameObject.FindGameObjectWithTag("Pause Button").GetComponent<Button>();
		resumeButton = GameObject.FindGameObjectWithTag("Resume Button").GetComponent<Button>();
		fireButton = GameObject.FindGameObjectWithTag("Fire Button").GetComponent<Button>();
		musicButtonON = GameObject.FindGameObjectWithTag("Music Button On").GetComponent<Button>();
		musicButtonOFF = GameObject.FindGameObjectWithTag("Music Button Off").GetComponent<Button>();
		soundEffectsButtonON = GameObject.FindGameObjectWithTag("SFX Button On").GetComponent<Button>();
		soundEffectsButtonOFF = GameObject.FindGameObjectWithTag("SFX Button Off").GetComponent<Button>();
		mainMenuButton = GameObject.FindGameObjectWithTag("Main Menu Button").GetComponent<Button>();
		

		playButtonRenderer = playButton.gameObject.GetComponent<Image>();
		setupButtonRenderer = setupButton.gameObject.GetComponent<Image>();
		aboutButtonRenderer = aboutButton.gameObject.GetComponent<Image>();
		helpButtonRenderer = helpButton.gameObject.GetComponent<Image>();
		highScoresButtonRenderer = highScoresButton.gameObject.GetComponent<Image>();
		quitButtonRenderer = quitButton.gameObject.GetComponent<Image>();
		pauseButtonRenderer = pauseButton.gameObject.GetComponent<Image>();
		resumeButtonRenderer = resumeButton.gameObject.GetComponent<Image>();
		fireButtonRenderer = fireButton.gameObject.GetComponent<Image>();
		musicButtonONRenderer = musicButtonON.gameObject.GetComponent<Image>();
		musicButtonOFFRenderer = musicButtonOFF.gameObject.GetComponent<Image>();
		soundEffectsButtonONRenderer = soundEffectsButtonON.gameObject.GetComponent<Image>();
		soundEffectsButtonOFFRenderer = soundEffectsButtonOFF.gameObject.GetComponent<Image>();
		mainMenuButtonRenderer = mainMenuButton.gameObject.GetComponent<Image>();

		aboutImage = GameObject.FindGameObjectWithTag("About Image").GetComponent<Image>();
		helpImage = GameObject.FindGameObjectWithTag("Help Image").GetComponent<Image>();
		allabexLogoImage = GameObject.FindGameObjectWithTag("Allabex Logo Image").GetComponent<Image>();
		asteroidBusterImage = GameObject.FindGameObjectWithTag("Asteroid Buster Image").GetComponent<Image>();
		versionTextImage = GameObject.FindGameObjectWithTag("Version Text Image").GetComponent<Image>();

		GP_CornerImage = GameObject.FindGameObjectWithTag("GPCorner").GetComponent<Image>();
		B_CornerImage = GameObject.FindGameObjectWithTag("BCorner").GetComponent<Image>();
		B_Corner2Image = GameObject.FindGameObjectWithTag("BCorner2").GetComponent<Image>();
		B_Corner3Image = GameObject.FindGameObjectWithTag("BCorner3").GetComponent<Image>();

		warningImage = GameObject.FindGameObjectWithTag("Warning Image").GetComponent<Image>();
		gameOverImage = GameObject.FindGameObjectWithTag("GAMEOVER").GetComponent<Image>();

		leaderboardsButtonRenderer = GameObject.FindGameObjectWithTag("Leaderboards Button").GetComponent<Image>();
		leaderboardsButton = GameObject.FindGameObjectWithTag("Leaderboards Button").GetComponent<Button>();
		
		achievementsButtonRenderer = GameObject.FindGameObjectWithTag("Achievements Button").GetComponent<Image>();
		achievementsButton = GameObject.FindGameObjectWithTag("Achievements Button").GetComponent<Button>();

		// The saved toggles are used only after SaveSettings has written the dataEntered flag
		// once; until then the inspector defaults stand.
		if (PlayerPrefs.GetInt("dataEntered") == 1)
		{
			LoadSavedSettings();
		}
	}

	/// <summary>
	/// Besides Unity's own call, MainMenuButtonHit and the game-over path call this directly as the
	/// full reset. It sets level 0, wave 0, 3 lives and score 0 and shows the main-menu groups.
	/// </summary>
	void Start() 
	{
			HighScoresGUIScript ourScoresScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
			ourScoresScript.HideScores();

			ScoreSet = false;
			gameOverShowing = false;
			ToggleButtons(true);
			GameState = "ShowingMain";
			HideElements("GUI_Game", false);
			HideElements("GUI_Setup", false);
			HideElements("GUI_HighScores", false);
			currentLevel = 0;
			wave = 0;
			numberOfLives = 3;
			score = 0;
			HideElements("GameOver", false);
			HideElements("GUI_Main", true);
			HideElements("Buttons", true);
			HideElements("MainImages", true);
			HideElements("Warning", false);
			HideElements("PauseButton", false);
			respawnTimer = 0;
			// Treats the ship as alive last frame, so the first frame it is seen dead counts as a
			// fresh death.
			bPlayerExistedLastUpdate = true;

			// Music starts only if it is enabled and not already playing; a track started by
			// LoadSavedSettings in Awake, or left from the last game, keeps playing.
			if (MusicEnabled)
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					StartMusic();
				}
			}
	}

	public void DisableFireButton()
	{
		HideElements("FireButton", false);
	}

	public void EnableFireButton() 
	{
		HideElements("FireButton", true);
	}


	/// <summary>
	/// Settings are saved before quitting so the music and sound toggles survive a restart.
	/// </summary>
	public void QuitButtonHit()
	{
		SaveSettings();
		Application.Quit();
	}

	/// <summary>
	/// Thrust is a flag the ship script reads while the button is held; release clears it.
	/// </summary>
	public void ThrustButtonHit()
	{
		ourShipScript.ThrustHit = true;
	}

	public void ThrustButtonReleased()
	{
		ourShipScript.ThrustHit = false;
	}

	public void FireButtonHit()
	{	
		ourShipScript.FireButtonHit();
	}

	public void FireButtonReleased()
	{
		ourShipScript.FireButtonReleased();
	}

	/// <summary>
	/// With currentLevel at 1, the next Update leaves the menu branch, spawns the ship and, finding
	/// no asteroids, spawns max(5,1) = 5 large and 1/3 = 0 huge asteroids, then sets currentLevel
	/// to 2.
	/// </summary>
	public void PlayButtonHit()
	{
		GameState = "ShowingResume";
		currentLevel = 1;
		HideElements("GUI_Main", false);
		HideElements("GUI_Game", true);

	}

	/// <summary>
	/// Only the ON/OFF images are swapped here; the next Update on the setup screen enables the
	/// matching Button through the SetupElements group.
	/// </summary>
	public void MusicButtonHit()
	{
		if (MusicEnabled)
		{
			musicButtonONRenderer.enabled = false;
			musicButtonOFFRenderer.enabled = true;
			MusicEnabled = false;
			GetComponent<AudioSource>().Stop();
		}
		else if (MusicEnabled == false)
		{
			// A volume below 0.5, such as the level near 0.4 where the fade-in stops, is lifted to
			// 0.5 before playing again.
			if (GetComponent<AudioSource>().volume < 0.5f)
			{
				GetComponent<AudioSource>().volume = 0.5f;
			}
			musicButtonOFFRenderer.enabled = false;
			musicButtonONRenderer.enabled = true;
			MusicEnabled = true;
			GetComponent<AudioSource>().Play();
		}
	}

	public void SFXButtonHit()
	{
		if (SFXEnabled)
		{
			soundEffectsButtonONRenderer.enabled = false;
			soundEffectsButtonOFFRenderer.enabled = true;
			SFXEnabled = false;
		}
		else if (SFXEnabled == false)
		{
			soundEffectsButtonONRenderer.enabled = true;
			soundEffectsButtonOFFRenderer.enabled = false;
			SFXEnabled = true;
		}
	}

	public void SetupButtonHit()
	{
		ShowSetup();
	}

	public void AboutButtonHit()
	{
		ShowAbout();
	}

	public void HelpButtonHit()
	{
		ShowHelp();
	}

	public void HighScoresButtonHit()
	{
		ShowHighScores();
	}

	public void PauseButtonHit()
	{
		ShowPause();
	}

	public void ResumeButtonHit()
	{
		ShowResume();
	}

	/// <summary>
	/// Clears every asteroid and parks the ship. ResetBools sets ShowingMain and resets the pause
	/// script before Start runs. Lives are zeroed here, but Start then sets them back to 3.
	/// </summary>
	public void MainMenuButtonHit()
	{
		GameObject[] Asteroids	= GameObject.FindGameObjectsWithTag("Asteroid");
		for (int i = 0; i < Asteroids.Length; i++) 
		{
			Destroy(Asteroids[i]);
		}

		HideElements("ButtonControlButtons", false);
		ResetPlayer();
		currentLevel = 0;
		numberOfLives = 0;
		wave= 0;
		ResetBools();
		ShowMainMenu();
		Start();
	}

	public void LeaderboardsButtonHit()
	{
		ourPlayHandler.ShowLeaderboard();
	}

	public void AchievementsButtonsHit()
	{
		ourPlayHandler.ShowAchievments();
	}

	/// <summary>
	/// Unlike KillPlayer, this leaves Alive and the rigidbody's velocities as they were.
	/// </summary>
	private void ResetPlayer()
	{
		ourShipScript.enabled = false;
		shipActual.transform.position = new Vector3(-55,0,0);
	}

	/// <summary>
	/// Each group sets both the Button component, which takes input, and its Image, which draws it,
	/// so true shows and arms a control. GUI_Game, GUI_Setup, GUI_HighScores and Buttons are
	/// accepted but change nothing; any other unknown name logs an error.
	/// </summary>
	private void HideElements(string groupName, bool enabled)
	{
		if (groupName == "GameOver")
		{
			gameOverImage.enabled = enabled;
		}

		else if (groupName == "GUI_Main")
		{
			playButton.enabled = enabled;
			playButtonRenderer.enabled = enabled;
			
			setupButton.enabled = enabled;
			setupButtonRenderer.enabled = enabled;

			helpButton.enabled = enabled;
			helpButtonRenderer.enabled = enabled;

			aboutButton.enabled = enabled;
			aboutButtonRenderer.enabled = enabled;

			highScoresButton.enabled = enabled;
			highScoresButtonRenderer.enabled = enabled;

			quitButton.enabled = enabled;
			quitButtonRenderer.enabled = enabled;
		}

		else if (groupName == "GUI_Game")
		{
			
		}
		else if (groupName == "GUI_Setup")
		{
			
		}
		else if (groupName == "GUI_HighScores")
		{
			
		}
		else if (groupName == "Buttons")
		{
			
		}

		else if (groupName == "AllImages")
		{
			aboutImage.enabled = enabled;
			helpImage.enabled = enabled;
			allabexLogoImage.enabled = enabled;
			asteroidBusterImage.enabled = enabled;
			versionTextImage.enabled = enabled;
		}

		else if (groupName == "MainImages")
		{
			allabexLogoImage.enabled = enabled;
			asteroidBusterImage.enabled = enabled;
			versionTextImage.enabled = enabled;
		}

		else if (groupName == "ButtonControlButtons")
		{
			fireButton.enabled = enabled;
			fireButtonRenderer.enabled = enabled;

		}

		else if (groupName == "FireButton")
		{
			fireButton.enabled = enabled;
			fireButtonRenderer.enabled = enabled;
		}

		else if (groupName == "PauseButton")
		{
			pauseButton.enabled = enabled;
			pauseButtonRenderer.enabled = enabled;
		}

		else if (groupName == "PauseElements")
		{
			mainMenuButton.enabled = enabled;
			mainMenuButtonRenderer.enabled = enabled;

			GP_CornerImage.enabled = enabled;
			B_CornerImage.enabled = enabled;
			B_Corner2Image.enabled = enabled;
			B_Corner3Image.enabled = enabled;

			resumeButton.enabled = enabled;
			resumeButtonRenderer.enabled = enabled;

		}

		else if (groupName == "MainMenuButton")
		{
			mainMenuButton.enabled = enabled;
			mainMenuButtonRenderer.enabled = enabled;
		}

		else if (groupName == "SetupElements")
		{
			// Only the ON or the OFF pair matching the current flag is changed, so one call
			// touches one button of each toggle.
			if (MusicEnabled)
			{
				musicButtonON.enabled = enabled;
				musicButtonONRenderer.enabled = enabled;
			}
			else
			{
				musicButtonOFF.enabled = enabled;
				musicButtonOFFRenderer.enabled = enabled;
			}

			if (SFXEnabled)
			{
				soundEffectsButtonON.enabled = enabled;
				soundEffectsButtonONRenderer.enabled = enabled;
			}
			else
			{
				soundEffectsButtonOFF.enabled = enabled;
				soundEffectsButtonOFFRenderer.enabled = enabled;
			}
			
		}

		else if (groupName == "AboutElements")
		{
			aboutImage.enabled = enabled;
		}

		else if (groupName == "HelpElements")
		{
			helpImage.enabled = enabled;
		}

		else if (groupName == "Warning")
		{
			warningImage.enabled = enabled;
		}

		else if (groupName == "Logos")
		{
			allabexLogoImage.enabled = enabled;
			asteroidBusterImage.enabled = enabled;
		}

		else if (groupName == "PlayElements")
		{
			leaderboardsButton.enabled = enabled;
			leaderboardsButtonRenderer.enabled = enabled;
			achievementsButton.enabled = enabled;
			achievementsButtonRenderer.enabled = enabled;
		}

		else
		{
			Debug.LogError("ERROR: No state string match found in HideElements!");
		}
	}

	/// <summary>
	/// The work runs in this order each frame: ad flag, game-over display, music fade, warning,
	/// life cap, Escape, then either the menu branch (currentLevel 0) or the play branch.
	/// </summary>
	void Update() 
	{
		if (currentLevel == 0 || GameState == "ShowingPause" || GameState == "ShowingHighScores" || GameState == "ShowingGameOver")
		{
			drawAds = true;
		}
		else if (drawAds)
		{
			drawAds = false;
			GoogleAdsHandler.gAH.HideBanner();		
		}

		// Runs on every frame while the state is ShowingGameOver, so these calls, KillPlayer and
		// the interstitial request included, repeat until Start resets the state.
		if (GameState == "ShowingGameOver")
		{
			HideElements("GameOver", true);
			HideElements("PauseButton", false);
			HideElements("Warning", false);
			ourButtonScript.DisableJoystick();
			ourShipScript.DisableButton();
			KillPlayer();
			GoogleAdsHandler.gAH.ShowInterstitialNow();
		}
		else
		{
			HideElements("GameOver", false);
		}


		// Adds 0.0025 per frame and checks the value from before the step, so from 0 it takes
		// about 161 frames and ends near 0.4025.
		if (raiseVolume)
		{
			float v = GetComponent<AudioSource>().volume;
			float updatedv = v + 0.0025f;
			GetComponent<AudioSource>().volume = updatedv;
			if (v >= maxVol)
			{
				raiseVolume = false;
			}
		}

		// Shows the warning once a wave exists and the weighted count from CountAsteroids is 1 or
		// less, for example one small asteroid left. The count comes from the previous frame,
		// because CountAsteroids runs later in Update.
		if (wave != 0 && PauseControlScript.NumberOfAsteroids <= 1 && GameState != "ShowingGameOver")
		{
			HideElements("Warning", true);
		}
		else
		{
			HideElements("Warning", false);
		}

		// Extra lives past 5 from AddExtraLife are cut back here on the next frame.
		if (numberOfLives > 5) 
		{
			numberOfLives = 5; 
		}

		// Escape saves and quits from any state, menus or play alike.
		if (Input.GetKey(KeyCode.Escape)) 
		{
			SaveSettings();
			Application.Quit();	
		}

		// Each menu state hides every other group and shows its own on every frame, so a state
		// change in a callback takes effect on the next Update.
		if (currentLevel == 0) 
		{
			pauseButtonRenderer.enabled = false;
			resumeButtonRenderer.enabled = false;
			playerFirstSpawnComplete = false;
			
			if (GameState == "ShowingMain")
			{
				HideJoystick();
				HideElements("ButtonControlButtons", false);
				HideElements("PauseButton", false);
				HideElements("PauseElements", false);
				HideElements("MainMenuButton", false);
				HideElements("AboutElements", false);
				HideElements("SetupElements", false);
				HideElements("HelpElements", false);
				HideElements("PlayElements", false);
				HideElements("Logos", true);
				HideElements("GUI_Main", true);
			}
			
			else if (GameState == "ShowingSetup")
			{
				HideElements("ButtonControlButtons", false);
				HideElements("PauseButton", false);
				HideElements("PauseElements", false);
				HideElements("AboutElements", false);
				HideElements("HelpElements", false);
				HideElements("GUI_Main", false);
				HideElements("Logos", false);
				HideElements("PlayElements", false);
				HideElements("MainMenuButton", true);
				HideElements("SetupElements", true);
			}
			
			else if (GameState == "ShowingAbout")
			{
				HideElements("ButtonControlButtons", false);
				HideElements("PauseButton", false);
				HideElements("PauseElements", false);
				HideElements("SetupElements", false);
				HideElements("HelpElements", false);
				HideElements("GUI_Main", false);
				HideElements("Logos", false);
				HideElements("PlayElements", false);
				HideElements("MainMenuButton", true);
				HideElements("AboutElements", true);
			}
			
			else if (GameState == "ShowingHelp")
			{
				HideElements("ButtonControlButtons", false);
				HideElements("PauseButton", false);
				HideElements("PauseElements", false);
				HideElements("SetupElements", false);
				HideElements("AboutElements", false);
				HideElements("GUI_Main", false);
				HideElements("Logos", false);
				HideElements("PlayElements", false);
				HideElements("MainMenuButton", true);
				HideElements("HelpElements", true);
			}
			
			else if (GameState == "ShowingHighScores")
			{
				HideElements("ButtonControlButtons", false);
				HideElements("PauseButton", false);
				HideElements("PauseElements", false);
				HideElements("SetupElements", false);
				HideElements("AboutElements", false);
				HideElements("HelpElements", false);
				HideElements("GUI_Main", false);
				HideElements("Logos", false);
				// The leaderboard and achievements buttons appear only while the play handler
				// reports a login; otherwise they stay hidden.
				if(ourPlayHandler.LoggedIn)
				{
					HideElements("PlayElements", true);
				}
				HideElements("MainMenuButton", true);
			}
		}

		else
		//currentLevel != 0
		{
			// The ship appears at the origin on the first play frame without spending a life.
			if (!playerFirstSpawnComplete)
			{
				RespawnPlayer();
				playerFirstSpawnComplete = true;
			}

			if (GameState == "ShowingPause")
			{
				HideElements("PauseElements", true);
				HideElements("PauseButton", false);
			}
			
			else
			{
				// Only while actually playing does this recount asteroids and show the joystick
				// and pause button; pause leaves them off.
				if (GameState == "ShowingResume")
				{
					CountAsteroids();
					ShowJoystick();
					HideElements("PauseButton", true);
				}
				
				HideElements("PauseElements", false);
			}
			
			HideElements("AllImages", false);
			HideElements("GUI_Main", false);

			if (GameState == "ShowingResume")
			{
				ourShipScript.EnableButton();
			}

			if (GameState != "ShowingPause")
			{
				// Runs once per game, while the game-over image is hidden, to show the pause
				// button and hide the fire button.
				if (!gameOverImage.enabled && pOnScreen == false)
				{
					HideElements("PauseButton", true);
					HideElements("FireButton", false);
					pOnScreen = true;
				}
			}
			else
			{
				HideElements("FireButton", false);
			}
			// A new wave spawns when no asteroid is tagged. Level 1 gives 0 huge and 5 large;
			// level 6 gives 6/3 = 2 huge and max(5,6) = 6 large. The level then increments, so
			// each wave is at least as big as the last.
			if(!GameObject.FindWithTag("Asteroid"))
			{
				HideElements("Warning", false);
				int hugeCount = currentLevel/3;
				int largeCount = Mathf.Max(5,currentLevel);

				while (hugeCount > 0) 
				{
					InstantiateOffScreen(HugeAsteroid);
					hugeCount--;
				}
				while (largeCount > 0) 
				{
					InstantiateOffScreen(LargeAsteroid);
					largeCount--;
				}

				currentLevel++;
				wave++;
			}

			// When the ship goes from alive to dead, the respawn delay starts. If no lives are
			// left, the game is over, the game-over sound plays if effects are on, and the score
			// is submitted once.
			bPlayerExists = GetShipScript().Alive;

			if(!bPlayerExists && bPlayerExists != bPlayerExistedLastUpdate)
			{
				respawnTimer = Time.time + respawnTime;

				if(numberOfLives <= 0)
				{
					GameState = "ShowingGameOver";
					GameStarted = false;
					gameOverShowing = true;

					if (pOnScreen)
					{
						pauseButton.enabled = false;
						pauseButtonRenderer.enabled = false;
						pOnScreen = false;
					}
					if (SFXEnabled)
					{
						AudioSource.PlayClipAtPoint(GameOver, Camera.main.transform.position);
					}
				
					// The longer game-over delay replaces the respawn delay so the game-over
					// screen stays up before the reset.
					respawnTimer = Time.time + gameOverTime;
					if (!ScoreSet)
					{
						HighScoresGUIScript ourScoresScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
						ourScoresScript.SetScore(score);
						ScoreSet = true;
					}
				}
			}

			bPlayerExistedLastUpdate = bPlayerExists;

			// Lives count reserve ships. Starting with 3, the ship respawns after deaths at 3, 2
			// and 1 lives; the death at 0 lives ends the game, so a game has 4 ships.
			if(!bPlayerExists && Time.time > respawnTimer)
			{
				respawnTimer = 0;
				if (numberOfLives > 0)
				{
					numberOfLives--;
					RespawnPlayer();
				}

				else
				{
					// After the game-over delay, all asteroids are removed and Start returns to
					// the main menu with fresh values.
					GameObject[] Asteroids	= GameObject.FindGameObjectsWithTag("Asteroid");
					for (int i = 0; i < Asteroids.Length; i++) 
					{
						Destroy(Asteroids[i]);
					}
					ResetBools();
					Start();
				}	
			}
		}
	}

	/// <summary>
	/// Weights asteroids by exact clone name: huge 3, large 2, small 1. An object whose name
	/// matches none adds 0. The total goes into PauseControlScript's static count read by the
	/// warning check.
	/// </summary>
	private void CountAsteroids()
	{		
		GameObject[] asteroids	= GameObject.FindGameObjectsWithTag("Asteroid");
		int NumberOfAsteroids = 0;
		for (int i = 0; i < asteroids.Length; i++) 
		{
			if (asteroids[i].name == "HugeAsteroidActual(Clone)")
			{
				NumberOfAsteroids+=3;
			}

			if (asteroids[i].name == "LargeAsteroidActual(Clone)")
			{
				NumberOfAsteroids+=2;
			}

			if (asteroids[i].name == "SmallAsteroidActual(Clone)")
			{
				NumberOfAsteroids++;
			}
		}

		PauseControlScript.NumberOfAsteroids = NumberOfAsteroids;
	}

	/// <summary>
	/// Parks the ship at x = -55 and clears its rotation and velocities, so a later respawn starts
	/// from rest.
	/// </summary>
	public void KillPlayer()
	{
		ourShipScript.Alive = false;
		ourShipScript.enabled = false;
		shipActual.transform.position = new Vector3(-55,0,0);
		shipActual.transform.rotation = Quaternion.identity;
		shipActual.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		shipActual.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	/// <summary>
	/// Restarts the ship in place: it is marked alive, ShipScript.Start is called directly to
	/// re-initialise it, and it moves to the origin. A sleeping rigidbody is woken so physics acts
	/// on it at once.
	/// </summary>
	public void RespawnPlayer()
	{
		shipActual.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ourShipScript.Alive = true;
		ourShipScript.enabled = true;
		ourShipScript.Start();
		shipActual.transform.position = Vector3.zero;
		shipActual.transform.rotation = Quaternion.identity;

		if(shipActual.GetComponent<Rigidbody>().IsSleeping())
		{
			shipActual.GetComponent<Rigidbody>().WakeUp();
		}
	}

	public void AddPoints(int points)
	{
		score+=points;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so hand is 1 to 4 and picks one of four
	/// edges of the camera view at viewport corners (0,0) and (1,1). The position along an edge
	/// spans from that corner's coordinate to its negation, a range symmetric about world zero.
	/// </summary>
	private void InstantiateOffScreen(GameObject toInstance)
	{
		Vector3 topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0,0));
		Vector3 bottomRight = Camera.main.ViewportToWorldPoint(new Vector3(1,1));
		
		int hand = Random.Range(1,5);
		
		if (hand == 1)
		{
			float xpos = Random.Range(topLeft.x, -topLeft.x);
			spawnLocation = new Vector3 (xpos, topLeft.y, 0);
		}
		
		if (hand == 2)
		{
			float ypos = Random.Range(topLeft.y, -topLeft.y);
			spawnLocation = new Vector3 (topLeft.x, ypos, 0);
		}
		
		if (hand == 3)
		{
			float xpos = Random.Range(bottomRight.x, -bottomRight.x);
			spawnLocation = new Vector3 (xpos, bottomRight.y, 0);
		}
		
		if (hand == 4)
		{
			float ypos = Random.Range(bottomRight.y, -bottomRight.y);
			spawnLocation = new Vector3 (bottomRight.x, ypos, 0);
		}
		
		Instantiate(toInstance, spawnLocation, Quaternion.identity);			
	}

	/// <summary>
	/// Update clamps the total back to 5.
	/// </summary>
	public void AddExtraLife()
	{
		numberOfLives++;
	}

	/// <summary>
	/// Returns to ShowingMain and resets the pause script's static state; the callers then run
	/// Start or the main-menu setup.
	/// </summary>
	private void ResetBools()
	{
		GameState = "ShowingMain";
		PauseControlScript.ResetBools();
	}

	public void HideJoystick()
	{
		ourButtonScript.DisableJoystick();
	}

	public void ShowJoystick()
	{
		ourButtonScript.EnableJoystick();
	}	

	/// <summary>
	/// Hides the watermark and joystick, marks the game not started, shows the menu button images
	/// and hides the score list.
	/// </summary>
	private void ShowMainMenu()
	{
		HideJoystick();
		unityWatermark.GetComponent<GUITexture>().enabled = false;
		GameStarted = false;
		if (GameState != "ShowingMain")
		{
			GameState = "ShowingMain";
		}
		ToggleButtons(true);

		HighScoresGUIScript ourScoresScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
		ourScoresScript.HideScores();
	}

	private void ShowSetup()
	{
		GameState = "ShowingSetup";
	}

	/// <summary>
	/// The guard keeps a second press from pausing again. The ship script and joystick are
	/// disabled, the pause script on this object pauses, and the corners and wall fade are
	/// triggered.
	/// </summary>
	private void ShowPause()
	{
		if (GameState != "ShowingPause")
		{
			ourShipScript.enabled = false;
			ourButtonScript.DisableJoystick();
			GameState = "ShowingPause";
			PauseControlScript ourPauseScript = gameObject.GetComponent<PauseControlScript>();
			ourPauseScript.Pause();
			BlackCornerControl.ShowCorners();
			ReadyToFadeWall = true;
		}
	}

	/// <summary>
	/// Resumes through the PauseControlScript on the object named WorldLogic; the next Update
	/// re-enables the joystick, pause button and ship controls.
	/// </summary>
	private void ShowResume()
	{
		if (GameState != "ShowingResume")
		{
			GameObject ourWorldScript = GameObject.Find("WorldLogic");
			PauseControlScript ourPauseScript = ourWorldScript.GetComponent<PauseControlScript>();
			ourPauseScript.Resume();
			GameState = "ShowingResume";
		}
	}

	/// <summary>
	/// The watermark is shown only on the About screen; ShowMainMenu and ShowHighScores hide it
	/// again.
	/// </summary>
	private void ShowAbout()
	{
		unityWatermark.GetComponent<GUITexture>().enabled = true;
		if (GameState != "ShowingAbout")
		{
			GameState = "ShowingAbout";
		}
	}

	private void ShowHelp()
	{
		if (GameState != "ShowingHelp")
		{
			GameState = "ShowingHelp";
		}
		ToggleButtons(true);
	}

	/// <summary>
	/// The score list is shown only on the change into ShowingHighScores, not on repeat presses.
	/// </summary>
	private void ShowHighScores()
	{
		unityWatermark.GetComponent<GUITexture>().enabled = false;
		if (GameState != "ShowingHighScores")
		{
			HighScoresGUIScript ourScoresScript = GameObject.FindGameObjectWithTag("HSScript").GetComponent<HighScoresGUIScript>();
			ourScoresScript.ShowHighScores();
			GameState = "ShowingHighScores";
		}
		ToggleButtons(true);
	}

	private void ToggleButtons(bool enabled)
	{
		if (enabled)
		{
			playButtonRenderer.enabled = true;
			setupButtonRenderer.enabled = true;
			aboutButtonRenderer.enabled = true;
			helpButtonRenderer.enabled = true;
			highScoresButtonRenderer.enabled = true;
			quitButtonRenderer.enabled = true;
		}
		else
		{
			playButtonRenderer.enabled = false;
			setupButtonRenderer.enabled = false;
			aboutButtonRenderer.enabled = false;
			helpButtonRenderer.enabled = false;
			highScoresButtonRenderer.enabled = false;
			quitButtonRenderer.enabled = false;
		}
	}

	/// <summary>
	/// Saves first, then enters ShowingQuit, which matches no menu branch in Update, so the visible
	/// groups stay as they were. HideQuitBox restores whatever state its caller passes.
	/// </summary>
	public void QuitBox()
	{
		SaveSettings();
		GameState = "ShowingQuit";
	}

	public void HideQuitBox(string toState)
	{

		GameState = toState;
	}   

	/// <summary>
	/// Playback starts at the current volume and the Update fade raises it toward maxVol.
	/// </summary>
	private void StartMusic()
	{
		GetComponent<AudioSource>().Play();
		raiseVolume = true;
	}

	/// <summary>
	/// Loads the saved flags as 1 for on and anything else for off. When music is saved as on it
	/// also starts playback, which is why Start finds the music already playing.
	/// </summary>
	private void LoadSavedSettings()
	{
		if (PlayerPrefs.GetInt("dataEntered") == 1)
		{
			if (PlayerPrefs.GetInt("musicOn") == 1)
			{
				MusicEnabled = true;
			}
			else
			{
				MusicEnabled = false;
			}
			if (PlayerPrefs.GetInt("sfxOn") == 1)
			{
				SFXEnabled = true;
			}
			else
			{
				SFXEnabled = false;
			}
		}
		else
		{
			Debug.LogWarning("No Saved Settings!");
		}

		if (PlayerPrefs.GetInt("musicOn") == 1)
		{
			MusicEnabled = true;
			StartMusic();
		}
		else
		{
			MusicEnabled = false;
		}
	}

	/// <summary>
	/// Writes the dataEntered flag and both toggles as 1 or 0; Awake reads these keys back through
	/// LoadSavedSettings.
	/// </summary>
	private void SaveSettings()
	{
		if (PlayerPrefs.GetInt("dataEntered") != 1) 
		{
			PlayerPrefs.SetInt("dataEntered", 1);
		}

		if (MusicEnabled)
		{
			PlayerPrefs.SetInt("musicOn", 1);
		}
		else
		{
			PlayerPrefs.SetInt("musicOn", 0);
		}

		if (SFXEnabled)
		{
			PlayerPrefs.SetInt("sfxOn", 1);
		}
		else
		{
			PlayerPrefs.SetInt("sfxOn", 0);
		}
	}

	void OnApplicationPause()
	{
		// Saves only after more than 5 seconds since startup, so pause events during launch do not
		// write settings.
		if (Time.time > 5)
		{
			SaveSettings();
		}
	}
}

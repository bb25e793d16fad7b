/*
 * Builds each scene out of plain GameObjects. Register ties every scene name to a builder and a
 * number, and gives Splash the 0 that Program opens by default. The small helpers stack on one
 * another: Make names and tags an object, Picture adds an Image, Button adds a Button and a Bound
 * with the delegates Player.Touch calls, and Label adds a Text. Every builder calls Ads first, so
 * the one GoogleAdsHandler is there whichever scene opens first. Game wires WorldLogic's scripts
 * to the buttons, labels and joystick, and Prefabs builds the templates the scripts copy and
 * registers them with Engine.Prefab.
 */
using System;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: the objects with the names, tags, components, inspector values and
/// prefabs that the scripts look up or use. Art is a blank placeholder.
/// </summary>
public static class Scenes {

	public static void Register () {
		Engine.RegisterScene ("Splash", 0, Splash);
		// Both splash variants share SplashPlane; each lambda adds its own script on a same-named
		// object and hands it the plane.
		Engine.RegisterScene ("SplashScreen", -1, () => SplashPlane (p => Add<SplashScreen> (new GameObject ("SplashScreen")).splashPlane = p));
		Engine.RegisterScene ("SplashScreen1", -1, () => SplashPlane (p => Add<SplashScreen1> (new GameObject ("SplashScreen1")).splashPlane = p));
		Engine.RegisterScene ("SelectLanguageScene", -1, SelectLanguage);
		Engine.RegisterScene ("GooglePlayLoginScene", -1, Login);
		// The Spanish variants reuse the English builders, so both languages get identical
		// objects.
		Engine.RegisterScene ("GooglePlayLoginSceneSpanish", -1, Login);
		Engine.RegisterScene ("TutorialScene", 1, Tutorial);
		Engine.RegisterScene ("TutorialSceneSpanish", -1, Tutorial);
		Engine.RegisterScene ("ReleaseSceneNew", 2, Game);
		Engine.RegisterScene ("ReleaseSceneSpanish", -1, Game);
	}

	static T Add<T> (GameObject g) where T : Component, new() {
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Without a parent the object sits at the scene root.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null) {
		GameObject g = new GameObject (name);
		g.tag = tag;
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		return g;
	}

	static GameObject Picture (string name, string tag = "Untagged") {
		GameObject g = Make (name, tag);
		Add<Image> (g);
		return g;
	}

	/// <summary>
	/// Player.Touch finds a button only through its Bound, and refuses it while its Button or Image
	/// is disabled. A null click means the button works by press and release instead.
	/// </summary>
	static GameObject Button (string name, string tag, Action click, Action down = null, Action up = null) {
		GameObject g = Picture (name, tag);
		Add<Button> (g);
		Bound b = Add<Bound> (g);
		b.click = click;
		b.down = down;
		b.up = up;
		return g;
	}

	static Text Label (string name, string tag, string text) {
		Text t = Add<Text> (Make (name, tag));
		t.text = text;
		return t;
	}

	static Renderer Plane (string name, string tag = "Untagged") {
		Renderer r = Add<Renderer> (Make (name, tag));
		// Each plane gets its own material named after it, so recolouring one, such as BlackWall,
		// leaves the others unchanged.
		r.material = new Material (name);
		return r;
	}

	static bool Exists<T> () where T : Component {
		return Engine.AllObjects ().Exists (g => g.GetComponent<T> () != null);
	}

	// GoogleAdsHandler lives across scenes from the first one the player opens.
	static void Ads () {
		// Without this check each scene load would add another handler.
		if (!Exists<GoogleAdsHandler> ()) {
			Add<GoogleAdsHandler> (Make ("GoogleAdsHandler"));
		}
	}

	static void Splash () {
		Ads ();
		Add<FadeImage> (Make ("FadeImage")).splashImage = Picture ("SplashImage").GetComponent<Image> ();
	}

	static void SplashPlane (Action<GameObject> attach) {
		Ads ();
		attach (Plane ("SplashPlane").gameObject);
	}

	static void SelectLanguage () {
		Ads ();
		LanguageHandler handler = Add<LanguageHandler> (Make ("LanguageHandler"));
		// The delegates are bound to the handler created just above, so a click runs on that
		// instance.
		Button ("EnglishButton", "Untagged", handler.EnglishSelected);
		Button ("SpanishButton", "Untagged", handler.SpanishSelected);
	}

	static void Login () {
		Ads ();
		// ShipScript.Awake finds this object by the name "PlayServicesHandlerPrefab", and login
		// shares the object with its handler.
		GameObject handler = Make ("PlayServicesHandlerPrefab", "PlayHandler");
		Add<PlayServicesHandler> (handler);
		LoginScreenScript login = Add<LoginScreenScript> (handler);
		// Disabled at first, so show does not print it until a script turns it on.
		Add<GUIText> (handler).enabled = false;
		Picture ("PlayImage");
		Picture ("LoadingImage").GetComponent<Image> ().enabled = false;
		Button ("YesButton", "Untagged", login.YesSelected);
		Button ("NoButton", "Untagged", login.NoSelected);
	}

	static void Tutorial () {
		Ads ();
		TutorialScene tutorial = Add<TutorialScene> (Make ("TutorialScene"));
		Button ("StartButton", "Untagged", tutorial.StartGame);
	}

	static void Game () {
		Ads ();
		// Only added when none came along from the login scene, which keeps a single handler with
		// the name ShipScript looks up.
		if (!Exists<PlayServicesHandler> ()) {
			Add<PlayServicesHandler> (Make ("PlayServicesHandlerPrefab", "PlayHandler"));
		}

		GameObject cam = Make ("Main Camera", "MainCamera");
		Add<Camera> (cam);
		cam.transform.position = new Vector3 (0, 0, -10);

		// The name matters: ShipScript.Awake and Player.Show both find this object with
		// GameObject.Find("WorldLogic").
		GameObject world = Make ("WorldLogic");
		AudioSource music = Add<AudioSource> (world);
		music.playOnAwake = false;
		// The music neither starts on load nor makes sound.
		music.volume = 0;
		GameLogicScript game = Add<GameLogicScript> (world);
		Add<ButtonScript> (world);
		Add<PauseControlScript> (world);
		Add<SettingsManager> (world);
		game.respawnTime = 2;
		game.gameOverTime = 5;
		game.GameOver = new AudioClip ();
		Prefabs (world);

		// The second argument is the tag, and Player.Touch matches either one, so "click
		// PlayButton" and "click Play Button" reach the same button.
		Button ("PlayButton", "Play Button", game.PlayButtonHit);
		Button ("SetupButton", "Setup Button", game.SetupButtonHit);
		Button ("AboutButton", "About Button", game.AboutButtonHit);
		Button ("HelpButton", "Help Button", game.HelpButtonHit);
		Button ("HighScoresButton", "High Scores Button", game.HighScoresButtonHit);
		Button ("QuitButton", "Quit Button", game.QuitButtonHit);
		Button ("PauseButton", "Pause Button", game.PauseButtonHit);
		Button ("ResumeButton", "Resume Button", game.ResumeButtonHit);
		// The fire button has no click; press calls FireButtonHit and release calls
		// FireButtonReleased.
		Button ("FireButton", "Fire Button", null, game.FireButtonHit, game.FireButtonReleased);
		// The setup screen shows the one of each pair that matches the setting.
		Button ("MusicOnButton", "Music Button On", game.MusicButtonHit).GetComponent<Image> ().enabled = false;
		Button ("MusicOffButton", "Music Button Off", game.MusicButtonHit).GetComponent<Image> ().enabled = false;
		Button ("SFXOnButton", "SFX Button On", game.SFXButtonHit).GetComponent<Image> ().enabled = false;
		Button ("SFXOffButton", "SFX Button Off", game.SFXButtonHit).GetComponent<Image> ().enabled = false;
		Button ("MainMenuButton", "Main Menu Button", game.MainMenuButtonHit);
		Button ("LeaderboardsButton", "Leaderboards Button", game.LeaderboardsButtonHit);
		Button ("AchievementsButton", "Achievements Button", game.AchievementsButtonsHit);

		Picture ("AboutImage", "About Image");
		Picture ("HelpImage", "Help Image");
		Picture ("LogoImage", "Allabex Logo Image");
		Picture ("TitleImage", "Asteroid Buster Image");
		Picture ("VersionTextImage", "Version Text Image");
		Picture ("GPCorner", "GPCorner");
		Picture ("BCorner", "BCorner");
		Picture ("BCorner2", "BCorner2");
		Picture ("BCorner3", "BCorner3");
		GameObject warning = Picture ("WarningImage", "Warning Image");
		Picture ("GameOverImage", "GAMEOVER");
		Add<GUITexture> (Make ("UnityWatermark")).enabled = false;

		// The HighScores label carries its own script and the HSScript tag, and the five Score
		// labels below are tagged Score1 to Score5.
		GameObject scores = Label ("HighScores", "HSScript", "HIGH SCORES").gameObject;
		Add<HighScoresGUIScript> (scores);
		for (int i = 1; i <= 5; i++) {
			Label ("Score" + i, "Score" + i, "SCORE " + i);
		}
		Add<ScoreGUIScript> (Label ("ScoreText", "Untagged", "").gameObject);
		Add<WaveGUIScript> (Label ("WaveText", "Untagged", "").gameObject);
		Add<TextGUIScript> (Label ("PlayingText", "Untagged", "GO!").gameObject);
		Add<HighScoreHelper> (Label ("HighScoreHelperText", "Untagged", "").gameObject);
		GameObject setup = Make ("SetupText");
		Add<GUIText> (setup).text = "SETUP";
		Add<SetupTextGUIScript> (setup);
		for (int i = 1; i <= 5; i++) {
			Picture ("LifeIcon" + i, "LifeIcon" + i);
		}
		Add<LivesGUIScript> (Make ("Lives"));

		GameObject stick = Picture ("Joystick", "JoystickObject");
		// The joystick's receiver is WorldLogic, so its axes reach the ButtonScript there, which
		// ShipScript reads each frame as JoystickPos.
		Add<Joystick> (stick).target = new Receiver { receiver = world };
		game.JoystickObject = stick;

		Renderer wall = Plane ("BlackWall", "Black Wall");
		wall.material.color = new Color (0, 0, 0, 1);
		Add<BlackCornerControl> (Make ("BlackCorners"));
		ButtonAdjustScript adjust = Add<ButtonAdjustScript> (Make ("ButtonAdjust"));
		// ButtonAdjustScript gets the same WarningImage object built above.
		adjust.Warning = warning;
		Renderer space = Plane ("SpacePlane");
		Add<ScrollingSpace> (space.gameObject).SpacePlane = space.gameObject;
		Add<MoveLight> (Make ("Light"));
		MainMenuTips tips = Add<MainMenuTips> (Make ("MainMenuTips"));
		tips.TipBox = Plane ("TipBox").gameObject;
		// Thirteen materials, where index i holds "Tip" + (i + 1), so tip[0] is Tip1 and tip[12]
		// is Tip13.
		Material[] tip = new Material[13];
		for (int i = 0; i < 13; i++) {
			tip [i] = new Material ("Tip" + (i + 1));
		}
		tips.Tip1 = tip [0]; tips.Tip2 = tip [1]; tips.Tip3 = tip [2]; tips.Tip4 = tip [3]; tips.Tip5 = tip [4];
		tips.Tip6 = tip [5]; tips.Tip7 = tip [6]; tips.Tip8 = tip [7]; tips.Tip9 = tip [8]; tips.Tip10 = tip [9];
		tips.Tip11 = tip [10]; tips.Tip12 = tip [11]; tips.Tip13 = tip [12];
		GameObject testText = Make ("TestText");
		Add<GUIText> (testText);
		Add<TestText> (testText);
		GameObject testText2 = Make ("TestText2");
		Add<GUIText> (testText2);
		Add<TestText2> (testText2);
	}

	/// <summary>
	/// A body is a Rigidbody with a square collider of side size and depth 1, plus a renderer with
	/// its own material. trigger is set for pickups so the ship's OnTriggerEnter fires, and left
	/// false for solids so OnCollisionEnter fires.
	/// </summary>
	static GameObject Body (string name, string tag, float size, bool trigger = false) {
		GameObject g = Make (name, tag);
		Add<Rigidbody> (g);
		Collider c = Add<Collider> (g);
		c.size = new Vector3 (size, size, 1);
		c.isTrigger = trigger;
		Add<Renderer> (g).material = new Material (name);
		return g;
	}

	// Prefabs stay outside the scene until the scripts copy them.
	static void Prefabs (GameObject game) {
		GameLogicScript logic = game.GetComponent<GameLogicScript> ();
		GameObject explosion = Make ("Explosion", "Explosions");
		Add<AudioSource> (explosion);
		// Explosion copies carry a timeOut of 2.
		Add<DestroyExplosionScript> (explosion).timeOut = 2;

		GameObject shot = Make ("Shot", "Projectile");
		Add<AudioSource> (shot);
		// Shots are sized 0.2 by 0.3 and lasers 0.2 by 1, and both are tagged Projectile, which
		// show counts.
		Add<Collider> (shot).size = new Vector3 (0.2f, 0.3f, 1);
		ShotScript shotScript = Add<ShotScript> (shot);
		shotScript.ShotSpeed = 12;
		shotScript.lifeTime = 0.8f;

		GameObject laser = Make ("Laser", "Projectile");
		Add<AudioSource> (laser);
		Add<Collider> (laser).size = new Vector3 (0.2f, 1, 1);
		LaserScript laserScript = Add<LaserScript> (laser);
		laserScript.ShotSpeed = 14;
		laserScript.lifeTime = 0.8f;

		GameObject shield = Make ("Shield", "Shield");
		Add<Renderer> (shield).material = new Material ("Shield");

		// These pickup tags are the ones ShipScript.OnTriggerEnter compares against.
		GameObject extraLife = Body ("ExtraLife", "ExtraLife", 0.6f, true);
		Add<ExtraLifeScript> (extraLife);
		GameObject laserPowerup = Body ("LaserPowerup", "LaserPowerup", 0.6f, true);
		Add<LaserPowerupScript> (laserPowerup);
		GameObject multiShot = Body ("MultiShotPowerup", "MultiShotPowerup", 0.6f, true);
		Add<MultiShotPowerupScript> (multiShot);
		GameObject shieldPowerup = Body ("ShieldPowerup", "ShieldPowerup", 0.6f, true);
		Add<ShieldPowerupScript> (shieldPowerup);

		// Points rise as the size falls: 20 for huge, 50 for large and 100 for small. Larger
		// asteroids hold references to the smaller prefabs, and only the small one holds the
		// pickups.
		GameObject small = Body ("SmallAsteroidActual", "Asteroid", 0.6f);
		AsteroidSmallScript smallScript = Add<AsteroidSmallScript> (small);
		smallScript.points = 100;
		smallScript.Explosion = explosion;
		smallScript.ExtraLife = extraLife;
		smallScript.MultiShotPowerup = multiShot;
		smallScript.LaserPowerup = laserPowerup;
		smallScript.ShieldPowerup = shieldPowerup;

		GameObject large = Body ("LargeAsteroidActual", "Asteroid", 1.2f);
		AsteroidLargeScript largeScript = Add<AsteroidLargeScript> (large);
		largeScript.points = 50;
		largeScript.Explosion = explosion;
		largeScript.SmallAsteroid = small;

		GameObject huge = Body ("HugeAsteroidActual", "Asteroid", 2);
		AsteroidHugeScript hugeScript = Add<AsteroidHugeScript> (huge);
		hugeScript.points = 20;
		hugeScript.Explosion = explosion;
		hugeScript.SmallAsteroid = small;
		hugeScript.LargeAsteroid = large;

		// The tag "Player" is how ShipScript.Start finds the object its shots and shield are
		// placed from.
		GameObject ship = Body ("PlayerShip", "Player", 0.6f);
		ShipScript shipScript = Add<ShipScript> (ship);
		shipScript.Shot = shot;
		shipScript.Laser = laser;
		shipScript.Shield = shield;
		shipScript.Explosion = explosion;
		shipScript.invulnerableTime = 3;
		// The thruster is a child of the ship rather than its own prefab.
		shipScript.Thruster = Add<ParticleSystem> (Make ("Thruster", "Untagged", ship));

		// Twelve templates are registered, and the thruster goes along only as the ship's child.
		foreach (GameObject prefab in new[] { explosion, shot, laser, shield, extraLife, laserPowerup, multiShot, shieldPowerup, small, large, huge, ship }) {
			Engine.Prefab (prefab);
		}
		// GameLogicScript gets only the ship and the two largest asteroids; the small one is
		// reached through their scripts.
		logic.PlayerShip = ship;
		logic.HugeAsteroid = huge;
		logic.LargeAsteroid = large;
	}
}

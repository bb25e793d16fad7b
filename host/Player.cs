/*
 * Reads one command line, splits it into words and acts on the first word, either by driving the
 * Engine directly or by going through the scene's objects. frames advances the engine, touch and
 * untouch set Engine.Touches, key holds a key for a single frame, and joystick sets the axes on
 * the first Joystick found. click, press and release call a button's Bound action, background and
 * foreground broadcast OnApplicationPause, and show prints the visible state. Bad input prints a
 * usage line and returns, so a session keeps going after a mistake.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the commands a player types, one a line, into frames, touches, button presses and keys,
/// and shows what the player sees.
/// </summary>
public static class Player {

	/// <summary>
	/// Tags whose live object counts show prints, only when the scene has a GameLogicScript on
	/// WorldLogic.
	/// </summary>
	static readonly string[] Counted = { "Asteroid", "Projectile", "ExtraLife", "LaserPowerup", "MultiShotPowerup", "ShieldPowerup" };

	public static void Run (string line) {
		// A null separator splits on any whitespace and empty entries are dropped, so "  frames
		// 60 " becomes ["frames", "60"] and a blank line does nothing.
		string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		float x = 0, y = 0;
		// Shared by joystick and touch: true only with exactly two numeric arguments, so "touch
		// 480 270" gives x = 480, y = 270, while "touch 480" is false.
		bool numbers = w.Length == 3 && Number (w [1], out x) && Number (w [2], out y);
		switch (w [0]) {
		case "frames":
			if (w.Length != 2 || !int.TryParse (w [1], out int n) || n < 0) {
				Console.WriteLine ("frames takes a count, as in: frames 60");
				return;
			}
			// Stops as soon as a frame asks to quit, so the rest of the count is not run.
			for (int i = 0; i < n && !Engine.QuitRequested; i++) {
				Engine.Frame ();
			}
			return;
		case "click":
		case "press":
		case "release":
			if (w.Length < 2) {
				Console.WriteLine (w [0] + " takes a button's name or tag");
			} else {
				// Names may hold spaces; the words are rejoined with single spaces, so "click Play
				// Button" looks for "Play Button".
				Touch (w [0], string.Join (" ", w.Skip (1)));
			}
			return;
		case "joystick":
			Joystick stick = Engine.AllObjects ().Select (g => g.GetComponent<Joystick> ()).FirstOrDefault (j => j != null);
			// Each axis is checked on its own, so "joystick 1 1" is accepted.
			if (!numbers || Math.Abs (x) > 1 || Math.Abs (y) > 1) {
				Console.WriteLine ("joystick takes two numbers from -1 to 1, as in: joystick 0 1");
			} else if (stick == null) {
				Console.WriteLine ("there is no joystick in this scene");
			} else {
				stick.axes = new Vector2 (x, y);
			}
			return;
		case "touch":
			if (!numbers) {
				Console.WriteLine ("touch takes two screen numbers, as in: touch 480 270");
			} else {
				// Only one touch is held at a time; it replaces the previous one and stays until
				// untouch.
				Engine.Touches.Clear ();
				Engine.Touches.Add (new Touch { position = new Vector2 (x, y) });
			}
			return;
		case "untouch":
			Engine.Touches.Clear ();
			return;
		case "key":
			if (w.Length != 2 || !Enum.TryParse (w [1], true, out KeyCode key) || key == KeyCode.None) {
				Console.WriteLine ("key takes one of: " + string.Join (", ", Enum.GetNames (typeof (KeyCode)).Skip (1)));
				return;
			}
			// The key is down for exactly one frame, then released.
			Engine.Keys.Add (key);
			Engine.Frame ();
			Engine.Keys.Remove (key);
			return;
		case "background":
		case "foreground":
			Engine.Broadcast ("OnApplicationPause", w [0] == "background");
			return;
		case "show":
			Show ();
			return;
		}
		Console.WriteLine ("unknown command: " + w [0] + " (frames, click, press, release, joystick, touch, untouch, key, background, foreground, show)");
	}

	static bool Number (string s, out float value) {
		// The invariant culture makes "0.5" parse on any machine locale, and "0,5" is rejected.
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// A touch does nothing while the button's object is inactive or its Button or Image is off.
	static void Touch (string what, string name) {
		List<GameObject> all = Engine.AllObjects ().FindAll (g => g.GetComponent<Bound> () != null && (g.name == name || g.tag == name));
		// An active match wins over an inactive duplicate with the same name or tag; the inactive
		// one is kept only so the "not showing" message can name it.
		GameObject target = all.Find (g => g.activeInHierarchy) ?? all.FirstOrDefault ();
		if (target == null) {
			Console.WriteLine ("no button called " + name);
			return;
		}
		Button button = target.GetComponent<Button> ();
		Image image = target.GetComponent<Image> ();
		Bound bound = target.GetComponent<Bound> ();
		// Any word other than click or press means release.
		Action act = what == "click" ? bound.click : what == "press" ? bound.down : bound.up;
		if (!target.activeInHierarchy || (button != null && !button.enabled) || (image != null && !image.enabled)) {
			Console.WriteLine (target.name + " is not showing");
		} else if (act == null) {
			Console.WriteLine (target.name + " takes " + (bound.click != null ? "click" : "press and release"));
		} else {
			// The handler's exceptions are printed and swallowed, so a failing button does not end
			// the session.
			try {
				act ();
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message + " (in " + target.name + "'s " + what + ")");
			}
		}
	}

	static void Show () {
		List<GameObject> seen = Engine.AllObjects ().FindAll (g => g.activeInHierarchy);
		Console.WriteLine ("scene: " + Engine.SceneName);
		// Outside the game scene this is null, and the game-state line and the tag counts are
		// skipped.
		GameObject world = GameObject.Find ("WorldLogic");
		GameLogicScript game = world == null ? null : world.GetComponent<GameLogicScript> ();
		if (game != null) {
			Console.WriteLine ("GameState: " + game.GameState + "  score: " + GameLogicScript.score + "  wave: " + GameLogicScript.wave + "  lives: " + GameLogicScript.numberOfLives);
			ShipScript ship = game.GetShipScript ();
			if (ship != null && ship.enabled && ship.Alive) {
				Console.WriteLine ("ship: at " + ship.transform.position + ", moving " + ship.GetComponent<Rigidbody> ().velocity);
			}
		}
		foreach (GameObject g in seen) {
			Text text = g.GetComponent<Text> ();
			GUIText guiText = g.GetComponent<GUIText> ();
			if (text != null && text.enabled) {
				Console.WriteLine (g.name + ": " + text.text);
			}
			if (guiText != null && guiText.enabled) {
				Console.WriteLine (g.name + ": " + guiText.text);
			}
		}
		List<string> images = seen.FindAll (g => g.GetComponent<Image> () != null && g.GetComponent<Image> ().enabled).ConvertAll (g => g.name);
		Console.WriteLine ("images: " + (images.Count == 0 ? "none" : string.Join (", ", images)));
		if (game != null) {
			Console.WriteLine (string.Join ("  ", Counted.Select (tag => tag + ": " + GameObject.FindGameObjectsWithTag (tag).Length)));
		}
	}
}

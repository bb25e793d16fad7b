using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A new launch of the app, as a new process would have it: every static of the game and of the
// stand-ins back to its first value (a new collection where it held one), and PlayerPrefs in a
// file of the test's own.
public static class Launch {
	static Dictionary<FieldInfo, object> first;

	public static string Fresh (string prefs = null) {
		if (first == null) {
			first = new Dictionary<FieldInfo, object> ();
			foreach (Assembly a in new[] { typeof (GameLogicScript).Assembly, typeof (Engine).Assembly }) {
				foreach (Type t in a.GetTypes ()) {
					if (!t.ContainsGenericParameters) {
						RuntimeHelpers.RunClassConstructor (t.TypeHandle);
						foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
							if (!f.IsLiteral && !f.IsInitOnly) {
								first [f] = f.GetValue (null);
							}
						}
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in first) {
			f.Key.SetValue (null, f.Value is IEnumerable && !(f.Value is string) ? Activator.CreateInstance (f.Key.FieldType) : f.Value);
		}
		PlayerPrefs.FilePath = prefs ?? Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ("N") + ".prefs");
		return PlayerPrefs.FilePath;
	}

	// Opens a scene as the host does, on the given PlayerPrefs (fresh ones by default).
	public static string Open (object scene, string prefs = null) {
		prefs = Fresh (prefs);
		Scenes.Register ();
		Engine.LoadScene (scene);
		return prefs;
	}

	// PlayerPrefs of a new file, holding the given keys and values.
	public static string Prefs (params object[] pairs) {
		string prefs = Fresh ();
		for (int i = 0; i < pairs.Length; i += 2) {
			PlayerPrefs.SetInt ((string)pairs [i], (int)pairs [i + 1]);
		}
		return prefs;
	}

	// A returning English player who chose to sign in: the sign-in scene signs in by itself and
	// opens the game 3 s later, with the Play Games handler kept from the sign-in scene.
	public static GameLogicScript SignedIn (bool play = false) {
		Open ("GooglePlayLoginScene", Prefs ("Language", 1, "dataEntered", 1, "LogIntoPlay", 1));
		Type ("frames 200");
		GameLogicScript game = GameObject.Find ("WorldLogic").GetComponent<GameLogicScript> ();
		if (play) {
			Type ("click PlayButton", "frames 2");
		}
		return game;
	}

	// Parks every asteroid of the wave out of the view, still, so that a test places its own.
	public static void Clear () {
		foreach (GameObject rock in GameObject.FindGameObjectsWithTag ("Asteroid")) {
			rock.GetComponent<Rigidbody> ().Sleep ();
			rock.GetComponent<WrappingObjectScript> ().enabled = false;
			rock.transform.position = new Vector3 (40, 40, 0);
		}
	}

	// Every kind of powerup in play, out of the view, so that no asteroid drops one for 10 s.
	public static void NoDrops (GameLogicScript game) {
		AsteroidSmallScript small = game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid.GetComponent<AsteroidSmallScript> ();
		foreach (GameObject kind in new[] { small.ExtraLife, small.LaserPowerup, small.MultiShotPowerup, small.ShieldPowerup }) {
			Place (kind, -40, -40);
		}
	}

	public static GameObject Place (UnityEngine.Object prefab, float x, float y) {
		return (GameObject)UnityEngine.Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);
	}

	public static int Count (string tag) {
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	public static int Named (string name) {
		return Engine.AllObjects ().FindAll (g => g.name == name).Count;
	}

	// The game scene's main menu, then (with play) the first wave with the ship in it.
	public static GameLogicScript Game (bool play = false, string prefs = null) {
		Open ("ReleaseSceneNew", prefs);
		Type ("frames 2");
		if (play) {
			Type ("click PlayButton", "frames 2");
		}
		return GameObject.Find ("WorldLogic").GetComponent<GameLogicScript> ();
	}

	// Types the player's commands into the host and gives back what it printed.
	public static string Type (params string[] lines) {
		return Output (() => {
			foreach (string line in lines) {
				Player.Run (line);
			}
		});
	}

	// What the app printed while it did this.
	public static string Output (Action act) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static int Times (string seen, string what) {
		return seen.Split (what).Length - 1;
	}
}

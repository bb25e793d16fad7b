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
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string line in lines) {
				Player.Run (line);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}

using System;
using UnityEngine;

/// <summary>
/// dotnet run --project host [SCENE]: opens SCENE (by default build index 0), then runs the
/// player's commands from standard input until the app quits or the input ends.
/// </summary>
public static class Program {

	public static int Main (string[] args) {
		Scenes.Register ();
		Engine.LoadScene (args.Length > 0 ? args [0] : (object)0);
		if (Engine.SceneName == null) {
			return 1;
		}
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			Player.Run (line);
		}
		if (Engine.QuitRequested) {
			Console.WriteLine ("The app quit.");
		}
		return 0;
	}
}

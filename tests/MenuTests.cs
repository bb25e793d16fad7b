/*
 * Drives the main menu through scripted clicks. Each of four buttons must switch GameState, show
 * its own screen and hide the play button, and MainMenuButton must undo that. Quitting by button
 * or by the Escape key must request a quit and leave the setup choices written to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void EachMenuButtonOpensItsScreenAndMainMenuComesBack () {
		GameLogicScript game = Launch.Game ();
		foreach ((string button, string state, string shown) in new[] {
			("SetupButton", "ShowingSetup", "SetupText: SETUP"),
			("AboutButton", "ShowingAbout", "AboutImage"),
			("HelpButton", "ShowingHelp", "HelpImage"),
			("HighScoresButton", "ShowingHighScores", "Score1: 1: NO SCORE SET!") }) {
			string seen = Launch.Type ("click " + button, "frames 2", "show");
			Assert.Equal (state, game.GameState);
			Assert.Contains (shown, seen);
			Assert.DoesNotContain ("PlayButton", seen);

			seen = Launch.Type ("click MainMenuButton", "frames 2", "show");
			Assert.Equal ("ShowingMain", game.GameState);
			Assert.Contains ("PlayButton", seen);
			Assert.DoesNotContain (shown, seen);
		}
	}

	[Fact]
	public void QuitAndTheBackKeySaveTheSettingsAndQuit () {
		foreach (string quit in new[] { "click QuitButton", "key Escape" }) {
			Launch.Game ();
			// Turning sound effects off in setup is what makes sfxOn 0 while musicOn stays 1 in
			// the saved values checked after the quit.
			Launch.Type ("click SetupButton", "frames 1", "click SFXOnButton", "frames 1", "click MainMenuButton", "frames 1");
			Assert.False (Engine.QuitRequested);

			Launch.Type (quit);

			Assert.True (Engine.QuitRequested);
			Assert.Equal (1, PlayerPrefs.GetInt ("dataEntered"));
			Assert.Equal (1, PlayerPrefs.GetInt ("musicOn"));
			Assert.Equal (0, PlayerPrefs.GetInt ("sfxOn"));
		}
	}
}

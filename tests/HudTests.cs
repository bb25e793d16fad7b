/*
 * Checks the text readouts that the host's show command prints during play, in the English and
 * Spanish scenes, and the helper message for a score that misses the table.
 */
using UnityEngine;
using Xunit;

public class HudTests {
	[Fact]
	public void TheHudIsInTheSavedLanguage () {
		foreach ((int language, string scene, string score, string wave) in new[] {
			(1, "ReleaseSceneNew", "ScoreText: Score: 0", "WaveText: Wave: 1"),
			(2, "ReleaseSceneSpanish", "ScoreText: Puntuación: 0", "WaveText: Ola: 1") }) {
			Launch.Open (scene, Launch.Prefs ("Language", language));
			// Before Play is pressed, the score readout is not shown.
			Assert.DoesNotContain ("ScoreText", Launch.Type ("frames 2", "show"));

			string seen = Launch.Type ("click PlayButton", "frames 2", "show");

			Assert.Contains (score, seen);
			Assert.Contains (wave, seen);
			Assert.Contains ("PlayingText", seen);
			Assert.DoesNotContain ("SetupText", seen);
		}
	}

	[Fact]
	public void TheHelperTellsAScoreBelowTheTopFive () {
		GameLogicScript game = Launch.Game (prefs: Launch.Prefs ("AB1", 500, "AB2", 400, "AB3", 300, "AB4", 200, "AB5", 100));
		GameObject.FindGameObjectWithTag ("HSScript").GetComponent<HighScoresGUIScript> ().SetScore (40);
		// GameState is set directly instead of playing to a game over. A score of 40 is below all
		// five saved scores, so both texts show the plain message and not a record.
		game.GameState = "ShowingGameOver";

		string seen = Launch.Type ("frames 1", "show");

		Assert.Contains ("HighScoreHelperText: Your Score: 40! Please Wait...", seen);
		Assert.Contains ("ScoreText: Your Score: 40! Please Wait...", seen);
	}
}

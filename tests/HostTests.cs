/*
 * Plays a new player's path from scene 0, through the splash and the language choice, to the game
 * scene's main menu.
 */
using UnityEngine;
using Xunit;

public class HostTests {
	[Fact]
	public void ANewPlayerTypesTheirWayFromTheSplashToTheGameMenu () {
		Launch.Open (0);

		string seen = Launch.Type ("frames 320", "click EnglishButton", "frames 1", "click NoButton", "frames 1", "click StartButton", "frames 2", "show");

		Assert.Contains ("scene: ReleaseSceneNew", seen);
		Assert.Contains ("GameState: ShowingMain", seen);
		Assert.Contains ("PlayButton", seen);
	}
}

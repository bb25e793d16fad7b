/*
 * Checks lives: the crash, the respawn, game over and the return to the menu, the life icons, and
 * the full-lives achievement. Crash parks the wave and places one of every powerup kind far out of
 * view, so the asteroid will not drop one. It then drops a small rock onto the ship and runs two
 * frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LivesTests {
	static void Crash (GameLogicScript game) {
		Launch.Clear ();
		Launch.NoDrops (game);
		Vector3 at = game.GetShipScript ().transform.position;
		Launch.Place (game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid, at.x, at.y);
		Launch.Type ("frames 2");
	}

	[Fact]
	public void AHitExplodesTheShipWhichRespawnsAfterRespawnTimeForALife () {
		GameLogicScript game = Launch.Game (play: true);
		ShipScript ship = game.GetShipScript ();
		// A crash right after Play leaves the ship alive. The same crash 180 frames later destroys
		// it.
		Crash (game);
		Assert.True (ship.Alive);

		Launch.Type ("frames 180");
		Crash (game);
		Assert.False (ship.Alive);
		// The dead ship is parked at x = -55, and two Explosion clones exist.
		Assert.Equal (-55, ship.transform.position.x);
		Assert.Equal (2, Launch.Named ("Explosion(Clone)"));
		// Lives stay at 3 until the respawn. The respawn comes between 115 and 125 frames after
		// the crash, puts the ship back at the origin and costs one life.
		Assert.Equal (3, GameLogicScript.numberOfLives);

		Launch.Type ("frames 115");
		Assert.False (ship.Alive);
		Launch.Type ("frames 10");
		Assert.True (ship.Alive);
		Assert.Equal (Vector3.zero, ship.transform.position);
		Assert.Equal (2, GameLogicScript.numberOfLives);
	}

	[Fact]
	public void AfterTheLastLifeTheGameIsOverThenBackAtTheMenuAfterGameOverTime () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Type ("frames 180");
		// With zero lives, the next crash ends the game, and its score is saved as the new top
		// record under AB1.
		GameLogicScript.numberOfLives = 0;
		Crash (game);
		int score = GameLogicScript.score;

		string seen = Launch.Type ("show");
		Assert.Equal ("ShowingGameOver", game.GameState);
		Assert.Contains ("GameOverImage", seen);
		Assert.Contains ("ScoreText: New Record: " + score + "! Please Wait...", seen);
		Assert.Equal (score, PlayerPrefs.GetInt ("AB1"));
		Assert.DoesNotContain ("Joystick", seen);

		// Game over still holds after 290 frames, and the menu is back by 310. By then lives,
		// score and wave are reset and the wave's asteroids are gone, while the record stays
		// saved.
		Launch.Type ("frames 290");
		Assert.Equal ("ShowingGameOver", game.GameState);
		Launch.Type ("frames 20");
		Assert.Equal ("ShowingMain", game.GameState);
		Assert.Equal (3, GameLogicScript.numberOfLives);
		Assert.Equal (0, GameLogicScript.score);
		Assert.Equal (0, GameLogicScript.wave);
		Assert.Equal (0, Launch.Count ("Asteroid"));
		Assert.Equal (score, PlayerPrefs.GetInt ("AB1"));
	}

	[Fact]
	public void TheLifeIconsShowTheLivesLeftDuringPlayOnly () {
		GameLogicScript game = Launch.Game ();
		Assert.DoesNotContain ("LifeIcon", Launch.Type ("show"));
		Launch.Type ("click PlayButton", "frames 2");
		Launch.Clear ();
		// Lives from 0 to 5 must each show exactly that many of LifeIcon1 to LifeIcon5.
		for (int lives = 0; lives <= 5; lives++) {
			GameLogicScript.numberOfLives = lives;
			string seen = Launch.Type ("frames 1", "show");
			Assert.Equal (lives, Enumerable.Range (1, 5).Count (i => seen.Contains ("LifeIcon" + i)));
		}
	}

	[Fact]
	public void FullLivesUnlockTheirAchievementOnceAndOnlyWhenSignedIn () {
		// Both runs store GotFullLives = 1. Only the signed-in run prints the unlock, and exactly
		// once in ten frames.
		foreach (bool signedIn in new[] { false, true }) {
			GameLogicScript game = signedIn ? Launch.SignedIn (play: true) : Launch.Game (play: true);
			Launch.Clear ();
			GameLogicScript.numberOfLives = 5;

			string seen = Launch.Type ("frames 10");

			Assert.Equal (signedIn ? 1 : 0, seen.Split ("unlocked: FULL_LIVES_ACHIEVEMENT_ID").Length - 1);
			Assert.Equal (1, PlayerPrefs.GetInt ("GotFullLives"));
		}
	}
}

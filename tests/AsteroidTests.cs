/*
 * Checks asteroids against shots and against each other: the points each size scores, how many
 * fragments a hit leaves, how long explosions last, and powerup drops. Each test launches the game
 * scene with Play pressed, then calls Launch.Clear to park the wave's own rocks out of view so
 * that only the placed ones matter. Hit is the shared step: it places a rock, runs a frame, stops
 * the rock's body, fires a copy of the ship's Shot prefab onto the same spot and runs one more
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AsteroidTests {
	/// <summary>
	/// The rock and the shot are both placed at (4, 2). Sleeping the rock after its first frame
	/// holds it still for the shot. The rock is returned so the caller can test whether it
	/// survived.
	/// </summary>
	static GameObject Hit (GameObject prefab) {
		GameObject rock = Launch.Place (prefab, 4, 2);
		Launch.Type ("frames 1");
		rock.GetComponent<Rigidbody> ().Sleep ();
		Launch.Place (GameObject.FindGameObjectWithTag ("Player").GetComponent<ShipScript> ().Shot, 4, 2);
		Launch.Type ("frames 1");
		return rock;
	}

	[Fact]
	public void AHitScoresAndBreaksEachSizeIntoTheFragmentsItAllows () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		GameObject small = game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid;
		// Each row gives a prefab, the points one hit adds, and the inclusive ranges of new small
		// and large clones it may leave. A huge rock leaves 0 to 3 smalls and 1 to 3 larges, a
		// large rock 2 to 3 smalls, and a small rock none.
		foreach ((GameObject prefab, int points, int fewSmall, int manySmall, int fewLarge, int manyLarge) in new[] {
			(game.HugeAsteroid, 20, 0, 3, 1, 3), (game.LargeAsteroid, 50, 2, 3, 0, 0), (small, 100, 0, 0, 0, 0) }) {
			// Ten hits per size, because the asserted fragment counts are ranges and not fixed
			// numbers.
			for (int i = 0; i < 10; i++) {
				int score = GameLogicScript.score;
				int smalls = Launch.Named ("SmallAsteroidActual(Clone)"), larges = Launch.Named ("LargeAsteroidActual(Clone)");
				GameObject rock = Hit (prefab);
				// A destroyed rock tests false through the stub Object's bool operator.
				Assert.False (rock);
				Assert.Equal (score + points, GameLogicScript.score);
				Assert.InRange (Launch.Named ("SmallAsteroidActual(Clone)") - smalls, fewSmall, manySmall);
				Assert.InRange (Launch.Named ("LargeAsteroidActual(Clone)") - larges, fewLarge, manyLarge);
				// Parks the Asteroid-tagged rocks again before the next hit. Named still counts
				// parked clones, which is why the counts are compared as differences.
				Launch.Clear ();
			}
		}
		// Explosions from the hits exist at first and are all gone 121 frames later.
		Assert.True (Launch.Count ("Explosions") > 0);
		Launch.Type ("frames 121");
		Assert.Equal (0, Launch.Count ("Explosions"));
	}

	[Fact]
	public void ContactWithAnotherAsteroidBreaksNothing () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		GameObject a = Launch.Place (game.LargeAsteroid, 4, 2);
		GameObject b = Launch.Place (game.HugeAsteroid, 4.5f, 2);
		Launch.Type ("frames 3");
		Assert.True (a && b);
		Assert.Equal (0, GameLogicScript.score);
	}

	[Fact]
	public void ASmallAsteroidDropsAtMostOnePowerupAndNoneOfAKindInPlay () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		AsteroidSmallScript small = game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid.GetComponent<AsteroidSmallScript> ();
		string[] kinds = { "ExtraLife", "LaserPowerup", "MultiShotPowerup", "ShieldPowerup" };
		int drops = 0;
		// Sixty hits on a small rock. Each hit may add at most one powerup across the four tags,
		// and no tag may ever have more than one in play. At least one drop is needed over the
		// whole run.
		for (int i = 0; i < 60; i++) {
			int before = kinds.Sum (Launch.Count);
			Hit (small.gameObject);
			int after = kinds.Sum (Launch.Count);
			Assert.InRange (after - before, 0, 1);
			drops += after - before;
			foreach (string kind in kinds) {
				Assert.InRange (Launch.Count (kind), 0, 1);
			}
		}
		Assert.True (drops > 0);
	}
}

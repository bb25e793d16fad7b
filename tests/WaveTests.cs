/*
 * Checks waves. Destroying every asteroid starts the next wave, whose huge and large asteroid
 * counts depend on the level and which appear at the screen edges. The warning image shows only
 * when the asteroids left are worth one small one.
 */
using UnityEngine;
using Xunit;

public class WaveTests {
	[Fact]
	public void EachClearedWaveBringsANewOneFromTheEdgesSizedByLevel () {
		Launch.Game (play: true);
		float right = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1)).x;
		for (int level = 1; level <= 6; level++) {
			Assert.Equal (level, GameLogicScript.wave);
			// Level 3 expects 1 huge and 5 large asteroids, and level 6 expects 2 huge and 6
			// large.
			Assert.Equal (level / 3, Launch.Named ("HugeAsteroidActual(Clone)"));
			Assert.Equal (Mathf.Max (5, level), Launch.Named ("LargeAsteroidActual(Clone)"));
			foreach (GameObject rock in GameObject.FindGameObjectsWithTag ("Asteroid")) {
				Vector3 p = rock.transform.position;
				Assert.True (System.Math.Abs (System.Math.Abs (p.x) - right) < 0.1f || System.Math.Abs (System.Math.Abs (p.y) - 5) < 0.1f, "at the edge: " + p);
				Object.Destroy (rock);
			}
			Launch.Type ("frames 2");
		}
	}

	[Fact]
	public void TheWarningShowsWhenOneSmallAsteroidsWorthIsLeft () {
		GameLogicScript game = Launch.Game (play: true);
		GameObject small = game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid;
		foreach ((GameObject[] left, int weight, bool warning) in new[] {
			(new[] { game.HugeAsteroid }, 3, false), (new[] { game.LargeAsteroid }, 2, false),
			(new[] { small }, 1, true), (new[] { small, small }, 2, false) }) {
			foreach (GameObject rock in GameObject.FindGameObjectsWithTag ("Asteroid")) {
				Object.Destroy (rock);
			}
			foreach (GameObject rock in left) {
				Launch.Place (rock, 40, 40);
			}
			Launch.Type ("frames 1");
			Launch.Clear ();
			string seen = Launch.Type ("frames 2", "show");
			// NumberOfAsteroids counts a huge asteroid as 3, a large as 2 and a small as 1, and
			// the warning must show only when the total is exactly 1.
			Assert.Equal (weight, PauseControlScript.NumberOfAsteroids);
			Assert.Equal (warning, seen.Contains ("WarningImage"));
		}
	}
}

using UnityEngine;
using Xunit;

public class WaveTests {
	[Fact]
	public void EachClearedWaveBringsANewOneFromTheEdgesSizedByLevel () {
		Launch.Game (play: true);
		float right = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1)).x;
		for (int level = 1; level <= 6; level++) {
			Assert.Equal (level, GameLogicScript.wave);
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
		foreach (GameObject rock in GameObject.FindGameObjectsWithTag ("Asteroid")) {
			Object.Destroy (rock);
		}
		Launch.Place (game.HugeAsteroid, 40, 40);
		Launch.Type ("frames 1");
		Launch.Clear ();
		Launch.Type ("frames 2");
		Assert.Equal (3, PauseControlScript.NumberOfAsteroids);
		Object.Destroy (GameObject.FindGameObjectWithTag ("Asteroid"));
		Launch.Place (game.LargeAsteroid, 40, 40);
		Launch.Type ("frames 1");
		Launch.Clear ();
		Launch.Type ("frames 2");
		Assert.Equal (2, PauseControlScript.NumberOfAsteroids);
		Assert.DoesNotContain ("WarningImage", Launch.Type ("show"));

		Object.Destroy (GameObject.FindGameObjectWithTag ("Asteroid"));
		Launch.Place (small, 40, 40);
		Launch.Type ("frames 1");
		Launch.Clear ();
		Launch.Type ("frames 2");
		Assert.Contains ("WarningImage", Launch.Type ("show"));

		Launch.Place (small, 40, 40);
		Launch.Type ("frames 1");
		Launch.Clear ();
		Launch.Type ("frames 2");
		Assert.DoesNotContain ("WarningImage", Launch.Type ("show"));
	}
}

/*
 * Checks pausing. After the pause button, the black wall's material alpha fades from 1 toward 0.
 * Pausing stops the ship, asteroids, projectiles and explosions, and resume restores the
 * velocities held at the first pause. Going to the main menu from pause clears the asteroids and
 * parks the ship.
 */
using UnityEngine;
using Xunit;

public class PauseTests {
	[Fact]
	public void PausingStartsTheBlackWallsFade () {
		Launch.Game (play: true);
		Material wall = GameObject.FindGameObjectWithTag ("Black Wall").GetComponent<Renderer> ().material;
		Launch.Type ("frames 30");
		Assert.Equal (1, wall.color.a);

		// After 180 frames the alpha is expected to be about halfway, and under 0.01 after 200
		// more, so the fade runs for roughly 360 frames.
		Launch.Type ("click PauseButton", "frames 180");

		Assert.InRange (wall.color.a, 0.4f, 0.6f);
		Launch.Type ("frames 200");
		Assert.True (wall.color.a < 0.01f);
	}
}

public class PauseAndResumeTests {
	[Fact]
	public void PauseStopsAndKeepsTheVelocitiesWhichResumeRestores () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		Rigidbody ship = game.GetShipScript ().GetComponent<Rigidbody> ();
		Rigidbody a = Launch.Place (game.LargeAsteroid, 4, 3).GetComponent<Rigidbody> ();
		Rigidbody b = Launch.Place (game.LargeAsteroid, -4, 3).GetComponent<Rigidbody> ();
		Launch.Type ("press FireButton", "frames 2");
		ship.velocity = new Vector3 (1, 0, 0);
		Vector3 va = a.velocity, vb = b.velocity;
		Launch.Place (game.GetShipScript ().Explosion, 5, 5);
		Assert.True (Launch.Count ("Projectile") > 0);

		string seen = Launch.Type ("click PauseButton", "frames 1", "show");
		Vector3 at = a.transform.position;
		Launch.Type ("frames 30");
		Assert.Equal ("ShowingPause", game.GameState);
		Assert.Equal (at, a.transform.position);
		Assert.Equal (Vector3.zero, ship.velocity);
		Assert.Equal (0, Launch.Count ("Projectile"));
		Assert.Equal (0, Launch.Count ("Explosions"));
		Assert.Contains ("ResumeButton", seen);
		Assert.DoesNotContain ("Joystick", seen);
		// Neither the ship velocity set while paused nor the second Pause call may overwrite the
		// stored values, because resume must still give the ship the (1, 0, 0) it had before the
		// first pause.
		ship.velocity = new Vector3 (0, 9, 0);
		game.GetComponent<PauseControlScript> ().Pause ();
		// Destroying b during the pause checks that resuming copes with a body that no longer
		// exists.
		Object.Destroy (b.gameObject);
		Launch.Type ("frames 1");

		Launch.Type ("click ResumeButton", "frames 1");

		Assert.Equal ("ShowingResume", game.GameState);
		Assert.Equal (new Vector3 (1, 0, 0), ship.velocity);
		Assert.Equal (va, a.velocity);
		Assert.NotEqual (at, a.transform.position);
	}

	[Fact]
	public void MainMenuFromPauseEndsTheGame () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Type ("click PauseButton", "frames 1", "click MainMenuButton", "frames 2");

		Assert.Equal ("ShowingMain", game.GameState);
		Assert.Equal (0, Launch.Count ("Asteroid"));
		Assert.False (game.GetShipScript ().enabled);
		Assert.Equal (-55, game.GetShipScript ().transform.position.x);
		Assert.Contains ("PlayButton", Launch.Type ("show"));
	}
}

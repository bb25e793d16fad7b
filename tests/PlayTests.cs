/*
 * Covers play. Starting a game puts the ship at the origin with three lives and a joystick. The
 * joystick turns the ship and thrusts it only beyond a threshold between 0.7 and 0.8. Holding fire
 * repeats shots, and shots and lasers disappear on a timer or on hitting an asteroid.
 */
using UnityEngine;
using Xunit;

public class PlayTests {
	[Fact]
	public void PlayBringsTheShipAndTheJoystickTurnsAndThrustsIt () {
		GameLogicScript game = Launch.Game ();
		Assert.DoesNotContain ("Joystick", Launch.Type ("show"));

		string seen = Launch.Type ("click PlayButton", "frames 2", "show");
		Launch.Clear ();

		ShipScript ship = game.GetShipScript ();
		Assert.Contains ("ship: at (0.0, 0.0, 0.0)", seen);
		Assert.Contains ("Joystick", seen);
		Assert.Equal (3, GameLogicScript.numberOfLives);
		Launch.Type ("joystick 1 0", "frames 120");
		// Holding the joystick right for 120 frames should leave the ship at about 270 degrees
		// around z, moving with positive x velocity.
		Assert.InRange (ship.transform.eulerAngles.z, 265, 275);
		Assert.True (ship.GetComponent<Rigidbody> ().velocity.x > 1);
	}

	[Fact]
	public void TheJoystickThrustsOnlyPastItsThreshold () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		Rigidbody ship = game.GetShipScript ().GetComponent<Rigidbody> ();

		Launch.Type ("joystick 0 0.7", "frames 30");
		Assert.Equal (Vector3.zero, ship.velocity);
		Assert.False (game.GetShipScript ().Thruster.isPlaying);

		Launch.Type ("joystick 0 0.8", "frames 30");
		Assert.True (ship.velocity.y > 0);
		Assert.True (game.GetShipScript ().Thruster.isPlaying);
	}

	[Fact]
	public void HoldingFireShootsEveryThreeTenthsOfASecond () {
		Launch.Game (play: true);
		Launch.Clear ();

		Launch.Type ("press FireButton", "frames 1");
		Assert.Equal (1, Launch.Count ("Projectile"));
		// One frame plus 16 more still gives a single projectile, and four more frames give two,
		// which brackets the 0.3 s repeat.
		Launch.Type ("frames 16");
		Assert.Equal (1, Launch.Count ("Projectile"));
		Launch.Type ("frames 4");
		Assert.Equal (2, Launch.Count ("Projectile"));

		Launch.Type ("release FireButton", "frames 60");
		Assert.Equal (0, Launch.Count ("Projectile"));
	}

	[Fact]
	public void AShotIsGoneAfterItsLifetimeAndOnAHitButNotOnAnotherProjectile () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		ShipScript ship = game.PlayerShip.GetComponent<ShipScript> ();
		GameObject shot = Launch.Place (ship.Shot, 4, 3);
		GameObject laser = Launch.Place (ship.Laser, -4, 3);
		Launch.Type ("frames 45");
		Assert.True (shot && laser);
		Launch.Type ("frames 6");
		Assert.False (shot || laser);

		shot = Launch.Place (ship.Shot, 4, 3);
		// The laser gets a Rigidbody so that its overlap with the shot registers as a collision.
		// The shot must survive that collision, and only the asteroid placed 0.2 above it removes
		// the shot.
		Launch.Place (ship.Laser, 4, 3).AddComponent<Rigidbody> ();
		Launch.Type ("frames 2");
		Assert.True (shot);
		Launch.Place (game.LargeAsteroid, shot.transform.position.x, shot.transform.position.y + 0.2f);
		Launch.Type ("frames 2");
		Assert.False (shot);
	}
}

/*
 * Exercises the four pickups a small asteroid can drop, reached through the large asteroid prefab.
 * Each pickup blinks before it expires, and an extra life is capped at five. Laser and multishot
 * each change what FireButton spawns for ten seconds, on separate timers. The shield absorbs one
 * asteroid hit and lasts up to thirty seconds.
 */
using UnityEngine;
using Xunit;

public class PowerupTests {
	/// <summary>
	/// Follows the prefab chain from the large asteroid to its small asteroid to reach the drop
	/// prefabs held on AsteroidSmallScript.
	/// </summary>
	static AsteroidSmallScript Drops (GameLogicScript game) {
		return game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid.GetComponent<AsteroidSmallScript> ();
	}

	[Fact]
	public void EachPowerupFlickersAfterSevenAndAHalfSecondsAndGoesAtTen () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		AsteroidSmallScript drops = Drops (game);
		foreach (GameObject kind in new[] { drops.ExtraLife, drops.LaserPowerup, drops.MultiShotPowerup, drops.ShieldPowerup }) {
			GameObject powerup = Launch.Place (kind, 3, 3);
			bool hidden = false;
			// The renderer must stay enabled for the first 440 frames and be off at least once by
			// frame 470, which brackets 7.5 s, or 450 frames at 60 per second.
			for (int i = 0; i < 470; i++) {
				Launch.Type ("frames 1");
				Assert.False (i < 440 && !powerup.GetComponent<Renderer> ().enabled, kind.name);
				hidden |= !powerup.GetComponent<Renderer> ().enabled;
			}
			Assert.True (hidden, kind.name);
			// At 470 + 120 = 590 frames the pickup still exists; 15 more frames reach 605, past
			// the 600 frames of ten seconds, and it must be gone.
			Launch.Type ("frames 120");
			Assert.True (powerup, kind.name);
			Launch.Type ("frames 15");
			Assert.False (powerup, kind.name);
		}
	}

	[Fact]
	public void AnExtraLifeAddsOneUpToFive () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		GameObject life = Launch.Place (Drops (game).ExtraLife, 0, 0);
		Launch.Type ("frames 2");
		Assert.False (life);
		Assert.Equal (4, GameLogicScript.numberOfLives);

		// Starting from five lives, the pickup must still leave five, so the count never goes past
		// the cap.
		GameLogicScript.numberOfLives = 5;
		Launch.Place (Drops (game).ExtraLife, 0, 0);
		Launch.Type ("frames 2");
		Assert.Equal (5, GameLogicScript.numberOfLives);
	}

	[Fact]
	public void TheLaserFiresLasersForTenSeconds () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		Launch.Place (Drops (game).LaserPowerup, 0, 0);
		Launch.Type ("frames 2", "press FireButton", "frames 2");
		Assert.Equal (1, Launch.Named ("Laser(Clone)"));
		Assert.Equal (0, Launch.Named ("Shot(Clone)"));

		Launch.Type ("release FireButton", "frames 600", "press FireButton", "frames 2");
		Assert.Equal (0, Launch.Named ("Laser(Clone)"));
		Assert.Equal (1, Launch.Named ("Shot(Clone)"));
	}

	[Fact]
	public void MultishotFiresThreeShotsForTenSecondsAndThreeLasersWithTheLaser () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		Launch.Place (Drops (game).MultiShotPowerup, 0, 0);
		Launch.Type ("frames 2", "press FireButton", "frames 2");
		Assert.Equal (3, Launch.Named ("Shot(Clone)"));

		Launch.Place (Drops (game).LaserPowerup, 0, 0);
		Launch.Type ("frames 30");
		Assert.Equal (3, Launch.Named ("Laser(Clone)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GotMultiLaser"));

		Launch.Type ("release FireButton", "frames 600", "press FireButton", "frames 2");
		Assert.Equal (1, Launch.Named ("Shot(Clone)"));
	}

	[Fact]
	public void EachPowerKeepsItsOwnTimeWhenAnotherIsPickedLater () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		Launch.Place (Drops (game).LaserPowerup, 0, 0);
		// The laser is picked up at frame 0 and multishot at about 300. By about frame 617 the
		// laser's ten seconds are over but multishot's are not, so fire gives three shots and no
		// laser.
		Launch.Type ("frames 300");
		Launch.Place (Drops (game).MultiShotPowerup, 0, 0);
		Launch.Type ("frames 315", "press FireButton", "frames 2");

		Assert.Equal (0, Launch.Named ("Laser(Clone)"));
		Assert.Equal (3, Launch.Named ("Shot(Clone)"));
	}

	[Fact]
	public void TheShieldTakesOneHitAndLastsThirtySeconds () {
		GameLogicScript game = Launch.Game (play: true);
		Launch.Clear ();
		GameObject small = game.LargeAsteroid.GetComponent<AsteroidLargeScript> ().SmallAsteroid;
		ShipScript ship = game.GetShipScript ();
		Launch.Place (Drops (game).ShieldPowerup, 0, 0);
		Launch.Type ("frames 200");
		Assert.Equal (1, Launch.Count ("Shield"));

		Launch.NoDrops (game);
		Launch.Place (small, 0, 0);
		Launch.Type ("frames 2");
		Assert.True (ship.Alive);
		Assert.Equal (0, Launch.Count ("Shield"));
		Launch.Clear ();
		// The next shield comes more than 30 s after this one's start.
		Launch.Type ("frames 1900");
		Launch.NoDrops (game);
		Launch.Place (small, 0, 0);
		Launch.Type ("frames 2");
		Assert.False (ship.Alive);

		// After the ship is lost, a new shield is picked up 120 frames later. It must still be
		// there after 1790 frames and gone by 1810, around the 1800 frames of thirty seconds.
		Launch.Type ("frames 120");
		Launch.Place (Drops (game).ShieldPowerup, 0, 0);
		Launch.Type ("frames 1790");
		Assert.Equal (1, Launch.Count ("Shield"));
		Launch.Type ("frames 20");
		Assert.Equal (0, Launch.Count ("Shield"));
	}
}

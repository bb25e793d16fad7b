/*
 * Checks how the music and sound effect settings persist. Going to the background writes the
 * choices to PlayerPrefs, and saved values are read back at the next launch. Music fades up at
 * start and restarts at half volume. With sound effects off, shots, lasers and explosions are
 * silent.
 */
using UnityEngine;
using Xunit;

public class SettingsTests {
	[Fact]
	public void GoingToTheBackgroundSavesTheSettingsThePlayerChose () {
		Launch.Game ();
		Launch.Type ("click SetupButton", "frames 1", "click MusicOnButton", "frames 1");

		Launch.Type ("background");

		Assert.Equal (0, PlayerPrefs.GetInt ("musicOn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("sfxOn"));
	}
}

public class SoundTests {
	[Fact]
	public void MusicFadesUpAtStartAndTheButtonStopsItOrPlaysItAtHalfVolumeAtLeast () {
		GameLogicScript game = Launch.Game ();
		AudioSource music = game.GetComponent<AudioSource> ();
		Assert.True (music.isPlaying);
		Launch.Type ("frames 300");
		// After 300 frames the volume must sit just above 0.4, and turning music back on must play
		// it at 0.5.
		Assert.InRange (music.volume, 0.4f, 0.41f);

		Launch.Type ("click SetupButton", "frames 1", "click MusicOnButton", "frames 1");
		Assert.False (music.isPlaying);
		Launch.Type ("click MusicOffButton", "frames 1");
		Assert.True (music.isPlaying);
		Assert.Equal (0.5f, music.volume);
	}

	[Fact]
	public void WithSoundEffectsOffShotsLasersAndExplosionsAreSilent () {
		foreach (bool sfx in new[] { true, false }) {
			GameLogicScript game = Launch.Game ();
			game.SFXEnabled = sfx;
			ShipScript ship = game.PlayerShip.GetComponent<ShipScript> ();
			foreach (Object prefab in new[] { ship.Shot, ship.Laser, ship.Explosion }) {
				// Each prefab's AudioSource must be playing as soon as the prefab is placed,
				// exactly when SFXEnabled is true.
				Assert.Equal (sfx, Launch.Place (prefab, 3, 3).GetComponent<AudioSource> ().isPlaying);
			}
		}
	}

	[Fact]
	public void SettingsAreReadBackAtTheNextLaunch () {
		string prefs = Launch.Prefs ("dataEntered", 1, "musicOn", 0, "sfxOn", 0);
		GameLogicScript game = Launch.Game (prefs: prefs);
		Assert.False (game.MusicEnabled);
		Assert.False (game.SFXEnabled);
		Assert.False (game.GetComponent<AudioSource> ().isPlaying);
		Launch.Type ("click SetupButton", "frames 1", "click MusicOffButton", "click SFXOffButton", "frames 1", "click MainMenuButton", "frames 1", "click QuitButton");

		game = Launch.Game (prefs: prefs);

		Assert.True (game.MusicEnabled);
		Assert.True (game.SFXEnabled);
		Assert.True (game.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void TheGameSavesNothingOnAppPauseInItsFirstFiveSeconds () {
		GameLogicScript game = Launch.Game (prefs: Launch.Prefs ("dataEntered", 1, "musicOn", 1, "sfxOn", 1));
		// With SettingsManager disabled, going to the background at once must leave musicOn at 1,
		// while doing so after 300 more frames must write the 0 chosen in setup.
		game.GetComponent<SettingsManager> ().enabled = false;
		Launch.Type ("click SetupButton", "frames 1", "click MusicOnButton", "frames 1");

		Launch.Type ("background", "foreground");
		Assert.Equal (1, PlayerPrefs.GetInt ("musicOn"));

		Launch.Type ("frames 300", "background");
		Assert.Equal (0, PlayerPrefs.GetInt ("musicOn"));
	}
}

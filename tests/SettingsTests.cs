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

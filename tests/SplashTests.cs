/*
 * Checks the splash scenes. The first splash image fades in from transparent, and after about five
 * and a half seconds the scene moves on to one chosen by the saved Language or dataEntered. The
 * second splash waits for a touch before loading the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests {
	[Fact]
	public void TheSplashFadesInAndOutThenOpensTheLanguageChoice () {
		Launch.Open (0);
		Image splash = GameObject.Find ("SplashImage").GetComponent<Image> ();

		Launch.Type ("frames 60");
		// Alpha must stay 0 for the first 60 frames and exceed 1 by frame 180. The scene must
		// still be Splash at frame 280 but be the language choice by 310.
		Assert.Equal (0, splash.color.a);
		Launch.Type ("frames 120");
		Assert.True (splash.color.a > 1);
		Launch.Type ("frames 100");
		Assert.Equal ("Splash", Engine.SceneName);
		Launch.Type ("frames 30");
		Assert.Equal ("SelectLanguageScene", Engine.SceneName);
	}

	[Fact]
	public void TheSavedLanguageAndDataEnteredChooseTheSceneAfterTheSplash () {
		foreach ((string splash, string key, int value, string next) in new[] {
			("Splash", "Language", 1, "GooglePlayLoginScene"),
			("Splash", "Language", 2, "GooglePlayLoginSceneSpanish"),
			("Splash", "Language", 3, "SelectLanguageScene"),
			("SplashScreen", "dataEntered", 1, "ReleaseSceneNew"),
			("SplashScreen", "dataEntered", 0, "TutorialScene") }) {
			Launch.Open (splash, Launch.Prefs (key, value));
			Launch.Type ("frames 330");
			Assert.Equal (next, Engine.SceneName);
		}
	}

	[Fact]
	public void TheSecondSplashWaitsForATouchThenFadesOutToTheGame () {
		Launch.Open ("SplashScreen1");
		Material plane = GameObject.Find ("SplashPlane").GetComponent<Renderer> ().material;
		Launch.Type ("frames 600");
		Assert.Equal ("SplashScreen1", Engine.SceneName);
		Assert.True (plane.color.a > 1);

		Launch.Type ("touch 100 100", "frames 200");

		Assert.Equal ("ReleaseSceneNew", Engine.SceneName);
	}
}

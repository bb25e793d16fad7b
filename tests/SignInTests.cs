/*
 * Walks the language and Play Games sign-in scenes, checking the scene changes and the saved
 * PlayerPrefs. A language button saves 1 or 2. Yes signs in and opens the tutorial on the first
 * launch, but goes straight to the game on later ones. No skips sign-in, and Language and
 * dataEntered choose the next scene.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SignInTests {
	[Fact]
	public void EachLanguageButtonSavesItsLanguageForLaterLaunches () {
		foreach ((string button, string scene, string saved) in new[] { ("EnglishButton", "GooglePlayLoginScene", "1"), ("SpanishButton", "GooglePlayLoginSceneSpanish", "2") }) {
			string prefs = Launch.Open ("SelectLanguageScene");
			Launch.Type ("frames 2", "click " + button, "frames 1");
			Assert.Equal (scene, Engine.SceneName);

			// Relaunching with the prefs returned by Open checks that the chosen language comes
			// back through LanguageSelected.
			Launch.Fresh (prefs);
			Assert.Equal (saved, LanguageHandler.LanguageSelected);
		}
	}

	[Fact]
	public void YesSignsInThenOpensTheTutorialOnceAndTheGameAtLaterLaunches () {
		string prefs = Launch.Open ("GooglePlayLoginScene", Launch.Prefs ("Language", 1));
		string seen = Launch.Type ("frames 2", "click YesButton", "frames 2");
		Assert.Contains ("signed in", seen);
		Assert.Equal (1, PlayerPrefs.GetInt ("LogIntoPlay"));
		// The tutorial must open between 172 and 192 frames after Yes, and dataEntered is still 0
		// at frame 102, so it is set only on the way to the tutorial.
		Launch.Type ("frames 170");
		Assert.Equal ("GooglePlayLoginScene", Engine.SceneName);
		Launch.Type ("frames 20");
		Assert.Equal ("TutorialScene", Engine.SceneName);
		Assert.Equal (1, PlayerPrefs.GetInt ("dataEntered"));

		// The second launch with the same prefs must show no YesButton and sign in again by
		// itself. The repeated sign-in call is logged as ignored, and the game scene opens.
		Launch.Open ("GooglePlayLoginScene", prefs);
		seen = Launch.Type ("frames 2", "show", "frames 200");
		Assert.DoesNotContain ("YesButton", seen);
		Assert.Contains ("signed in", seen);
		Assert.Contains ("Ignoring repeated call", seen);
		Assert.Equal ("ReleaseSceneNew", Engine.SceneName);
		Assert.True (GameObject.Find ("PlayServicesHandlerPrefab").GetComponent<PlayServicesHandler> ().LoggedIn);
	}

	[Fact]
	public void TheGameSceneOpenedDirectlyForASignedInPlayerGoesOnToPlay () {
		Launch.Open ("ReleaseSceneNew", Launch.Prefs ("Language", 1, "dataEntered", 1, "LogIntoPlay", 1));
		string seen = Launch.Type ("frames 200", "click PlayButton", "frames 2", "show");

		// An exception is expected in the log, and play must still reach ShowingResume with five
		// asteroids.
		Assert.Contains ("NullReferenceException", seen);
		Assert.Contains ("GameState: ShowingResume", seen);
		Assert.Contains ("Asteroid: 5", seen);
	}

	[Fact]
	public void NoSkipsSignInAndRoutesByLanguageAndDataEntered () {
		foreach ((int language, int dataEntered, string next) in new[] {
			(1, 0, "TutorialScene"), (2, 0, "TutorialSceneSpanish"), (1, 1, "ReleaseSceneNew"), (2, 1, "ReleaseSceneSpanish") }) {
			Launch.Open ("GooglePlayLoginSceneSpanish", Launch.Prefs ("Language", language, "dataEntered", dataEntered));
			Launch.Type ("frames 2", "click NoButton", "frames 60");
			Assert.Equal (next, Engine.SceneName);
			Assert.Equal (1, PlayerPrefs.GetInt ("dataEntered"));
			Assert.Equal (0, PlayerPrefs.GetInt ("LogIntoPlay"));
			Assert.False (Social.localUser.authenticated);
		}
	}

	[Fact]
	public void SignInSetsDataEnteredOnlyOnTheWayToTheTutorial () {
		Launch.Open ("GooglePlayLoginScene", Launch.Prefs ("Language", 1));
		Launch.Type ("frames 2", "click YesButton", "frames 100");
		Assert.Equal (0, PlayerPrefs.GetInt ("dataEntered"));
		Launch.Type ("frames 100");
		Assert.Equal (1, PlayerPrefs.GetInt ("dataEntered"));
	}

	[Fact]
	public void TheTutorialsStartOpensTheGameOfTheSavedLanguage () {
		// A Language of 0 is routed like Spanish, to ReleaseSceneSpanish.
		foreach ((int language, string next) in new[] { (1, "ReleaseSceneNew"), (2, "ReleaseSceneSpanish"), (0, "ReleaseSceneSpanish") }) {
			Launch.Open ("TutorialScene", Launch.Prefs ("Language", language));
			Launch.Type ("frames 2", "click StartButton", "frames 1");
			Assert.Equal (next, Engine.SceneName);
		}
	}
}

/*
 * Checks ad and Play Games behaviour through the logged output. The banner appears about two
 * seconds into the first scene and is hidden when play starts. The game-over interstitial is
 * throttled. Signed-in scores post to the leaderboard, and each threshold achievement unlocks
 * once.
 */
using UnityEngine;
using Xunit;

public class AdTests {
	[Fact]
	public void TheBannerShowsTwoSecondsAfterStartAndHidesOnceWhenPlayStarts () {
		Launch.Open (0);
		// 115 frames log no banner and 10 more log one, which places it between about 1.9 and 2.1
		// seconds.
		Assert.Equal (0, Launch.Times (Launch.Type ("frames 115"), "banner shown"));
		Assert.Equal (1, Launch.Times (Launch.Type ("frames 10"), "banner shown"));

		Launch.Open ("ReleaseSceneNew");
		string seen = Launch.Type ("frames 130", "click PlayButton", "frames 60", "click PauseButton", "frames 5", "click ResumeButton", "frames 60");
		Assert.Equal (2, Launch.Times (seen, "banner hidden"));
	}

	[Fact]
	public void TheInterstitialShowsAtGameOverAtMostOnceIn55SecondsAndReloads15SecondsLater () {
		GameLogicScript game = Launch.Game (play: true);
		string[] rounds = new string[5];
		// Each round is 400 + 2 + 1398 = 1800 frames, 30 s, so game overs come 30 s apart. The
		// interstitial is expected only in rounds 3 and 5, and the HandleInterstitialLoaded count
		// of every round matches its show count.
		for (int round = 0; round < 5; round++) {
			GameLogicScript.numberOfLives = 0;
			game.KillPlayer ();
			rounds [round] = Launch.Type ("frames 400", "click PlayButton", "frames 2");
			Launch.Clear ();
			rounds [round] += Launch.Type ("frames 1398");
		}
		Assert.Equal (new[] { 0, 0, 1, 0, 1 }, System.Array.ConvertAll (rounds, r => Launch.Times (r, "interstitial shown")));
		Assert.Equal (new[] { 0, 0, 1, 0, 1 }, System.Array.ConvertAll (rounds, r => Launch.Times (r, "HandleInterstitialLoaded")));
	}
}

public class PlayGamesTests {
	[Fact]
	public void TheLeaderboardAndAchievementsScreensShowWhatWasPostedWhenSignedIn () {
		Launch.SignedIn ();
		GameObject.FindGameObjectWithTag ("HSScript").GetComponent<HighScoresGUIScript> ().SetScore (25000);
		string seen = Launch.Type ("frames 130");
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID: 25000", seen);
		Assert.Contains ("unlocked: YOUR_ACHIEVEMENT_20K_ID", seen);

		seen = Launch.Type ("click HighScoresButton", "frames 2", "click LeaderboardsButton", "click AchievementsButton");

		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID: 25000", seen);
		Assert.Contains ("achievements: YOUR_ACHIEVEMENT_SOCIAL_GAMER_ID, YOUR_ACHIEVEMENT_FIRST_HIGH_SCORE_ID, YOUR_ACHIEVEMENT_20K_ID", seen);
	}

	[Fact]
	public void EachScoreThresholdUnlocksItsAchievementOnceAndNothingWhenSignedOut () {
		// The loop runs signed out first, then signed in. Scores of 60000, 70000 and 260000 cross
		// all five thresholds, yet each unlock must be logged exactly once, and only when signed
		// in; the same goes for Reached250K.
		foreach (bool signedIn in new[] { false, true }) {
			if (signedIn) {
				Launch.SignedIn ();
			} else {
				Launch.Game ();
			}
			PlayServicesHandler play = GameObject.Find ("PlayServicesHandlerPrefab").GetComponent<PlayServicesHandler> ();
			string seen = Launch.Output (() => {
				foreach (int score in new[] { 60000, 70000, 260000 }) {
					play.PostHighScore (score);
				}
				play.ShowAchievments ();
			});
			foreach (string id in new[] { "FIRST_HIGH_SCORE", "20K", "50K", "100K", "250K" }) {
				Assert.Equal (signedIn ? 1 : 0, Launch.Times (seen, "unlocked: YOUR_ACHIEVEMENT_" + id + "_ID"));
			}
			Assert.Equal (signedIn ? 1 : 0, PlayerPrefs.GetInt ("Reached250K"));
		}
	}
}

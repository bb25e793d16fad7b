/*
 * Checks the high-score table, which is kept in PlayerPrefs under AB1 to AB5, and its screen in
 * each saved Language. Each case launches on prefs built by Launch.Prefs and then works through
 * the HighScoresGUIScript on the object tagged HSScript.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighScoreTests {
	static HighScoresGUIScript Scores () {
		return GameObject.FindGameObjectWithTag ("HSScript").GetComponent<HighScoresGUIScript> ();
	}

	[Fact]
	public void TheHighScoresScreenShowsTheTopFive () {
		// Only two scores are saved, so the third row shows the English placeholder. The
		// leaderboards button must not appear.
		Launch.Game (prefs: Launch.Prefs ("Language", 1, "AB1", 900, "AB2", 700));

		string seen = Launch.Type ("click HighScoresButton", "frames 1", "show");

		Assert.Contains ("Score1: 1: 900", seen);
		Assert.Contains ("Score2: 2: 700", seen);
		Assert.Contains ("Score3: 3: NO SCORE SET!", seen);
		Assert.DoesNotContain ("LeaderboardsButton", seen);
	}

	[Fact]
	public void ANewScoreTakesItsRankAndPushesTheRestDown () {
		// Each row gives a new score, the rank it should get (-1 when it is below all five), and
		// the saved table afterwards. A tie goes above the old score: 400 ranks second, and the
		// table becomes 500, 400, 400, 300, 200.
		foreach ((int score, int rank, int[] after) in new[] {
			(600, 1, new[] { 600, 500, 400, 300, 200 }),
			(400, 2, new[] { 500, 400, 400, 300, 200 }),
			(350, 3, new[] { 500, 400, 350, 300, 200 }),
			(250, 4, new[] { 500, 400, 300, 250, 200 }),
			(100, 5, new[] { 500, 400, 300, 200, 100 }),
			(50, -1, new[] { 500, 400, 300, 200, 100 }) }) {
			// A fresh launch for every row, because SetScore rewrites the saved table.
			Launch.Game (prefs: Launch.Prefs ("AB1", 500, "AB2", 400, "AB3", 300, "AB4", 200, "AB5", 100));
			Scores ().SetScore (score);
			Assert.Equal (rank, Scores ().JustSetScoreNumber);
			for (int i = 0; i < 5; i++) {
				Assert.Equal (after [i], PlayerPrefs.GetInt ("AB" + (i + 1)));
			}
		}
	}

	[Fact]
	public void ThePlaceholdersAreInTheSavedLanguage () {
		foreach ((int language, string placeholder) in new[] { (1, "5: NO SCORE SET!"), (2, "5: NO CUENTA CON TODO!") }) {
			Launch.Game (prefs: Launch.Prefs ("Language", language));
			Text fifth = GameObject.FindGameObjectWithTag ("Score5").GetComponent<Text> ();
			Assert.Equal (placeholder, fifth.text);
			// Blanking the row first proves that ShowHighScores writes the placeholder again, not
			// that the launch-time text was left in place.
			fifth.text = "";
			Scores ().ShowHighScores ();
			Assert.Equal (placeholder, fifth.text);
		}
	}
}

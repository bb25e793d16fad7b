// Stand-in for the Google Play Games plugin: a sign-in service on this machine. The local player
// signs in, and the answer comes on a later frame, as a service's does. Scores and achievements
// are kept only while someone is signed in, and its screens print what was posted.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		public static PlayGamesPlatform Instance;
		public static bool DebugLogEnabled;

		BasicApi.LocalPlayer player = new BasicApi.LocalPlayer ();
		string defaultLeaderboard;
		Dictionary<string, List<long>> scores = new Dictionary<string, List<long>> ();
		List<string> achievements = new List<string> ();

		public static PlayGamesPlatform Activate () {
			if (Instance == null) {
				Instance = new PlayGamesPlatform ();
			}
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get { return player; }
		}

		public void SetDefaultLeaderboardForUI (string leaderboardId) {
			defaultLeaderboard = leaderboardId;
		}

		public string GetToken () {
			// A random hex string made at sign-in, not a token issued by the service; null until
			// then.
			return player.token;
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			bool ok = player.authenticated;
			if (ok && progress >= 100 && !achievements.Contains (achievementID)) {
				achievements.Add (achievementID);
				Debug.Log ("Play Games: achievement unlocked: " + achievementID);
			}
			// Here, as in ReportScore, the callback runs before the method returns, unlike the
			// plugin, which answers once the service replies.
			callback (ok);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			bool ok = player.authenticated;
			if (ok) {
				if (!scores.ContainsKey (board)) {
					scores [board] = new List<long> ();
				}
				scores [board].Add (score);
			}
			callback (ok);
		}

		public void ShowLeaderboardUI (string leaderboardId) {
			List<long> posted = scores.TryGetValue (leaderboardId ?? defaultLeaderboard ?? "", out List<long> s) ? s : new List<long> ();
			Debug.Log ("Play Games leaderboard " + leaderboardId + ": " + (posted.Count == 0 ? "no scores" : string.Join (", ", posted.OrderByDescending (x => x))));
		}

		public void ShowAchievementsUI () {
			Debug.Log ("Play Games achievements: " + (achievements.Count == 0 ? "none" : string.Join (", ", achievements)));
		}
	}
}

namespace GooglePlayGames.BasicApi {

	public class LocalPlayer : ILocalUser {
		internal string token;

		public bool authenticated {
			get { return token != null; }
		}

		public void Authenticate (Action<bool> callback) {
			Engine.Later (() => {
				token = Guid.NewGuid ().ToString ("N");
				Debug.Log ("Play Games: the local player is signed in.");
				callback (true);
			});
		}
	}
}

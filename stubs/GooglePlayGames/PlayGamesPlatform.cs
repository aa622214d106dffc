// Stand-in for Google Play Games services (GooglePlayGames): a local player; achievements and scores kept in gpgs.json beside the save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	// gpgs.json: {"achievements":{"<id>":100},"leaderboards":{"<id>":42}} (progress in percent; the local player's best score per leaderboard)
	public class GpgsStore {
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public Dictionary<string, long> leaderboards = new Dictionary<string, long>();
	}

	public class PlayGamesScore : IScore {
		public string userID { get; set; }
		public long value { get; set; }
		public string formattedValue { get { return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture); } }
	}

	public class PlayGamesLocalUser : ILocalUser {
		public string id { get { return "local"; } }
		public bool authenticated { get; private set; }
		/// <summary>
		/// Sign-in here always succeeds at once without any UI, unlike the library, which signs in
		/// to a Google account and can fail.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}

	public class PlayGamesPlatform : ISocialPlatform {
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled { get; set; }
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		public ILocalUser localUser { get { return user; } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate() {
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public static string StorePath { get { return Path.Combine(Application.persistentDataPath, "gpgs.json"); } }

		static GpgsStore Load() {
			try { return JsonSerializer.Deserialize<GpgsStore>(File.ReadAllText(StorePath), json) ?? new GpgsStore(); } catch { return new GpgsStore(); }
		}

		static void Save(GpgsStore store) {
			Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
			File.WriteAllText(StorePath, JsonSerializer.Serialize(store, json));
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (!user.authenticated) { callback(false); return; }
			var store = Load();
			double old;
			store.achievements.TryGetValue(achievementID, out old);
			store.achievements[achievementID] = Math.Max(old, progress);
			Save(store);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!user.authenticated) { callback(false); return; }
			var store = Load();
			long old;
			if (!store.leaderboards.TryGetValue(board, out old) || score > old) store.leaderboards[board] = score;
			Save(store);
			callback(true);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback) {
			long best;
			// Only the local player's stored best comes back, not the page of leaderboard scores
			// the library loads.
			if (!user.authenticated || !Load().leaderboards.TryGetValue(leaderboardID, out best)) { callback(new IScore[0]); return; }
			callback(new IScore[] { new PlayGamesScore { userID = user.id, value = best } });
		}

		public void ShowAchievementsUI() {
			// The library opens the achievements screen, but this stub only prints the stored
			// progress to the console.
			Console.WriteLine("[gpgs] achievements: " + string.Join(", ", Load().achievements.Select(a => a.Key + " " + a.Value + "%")));
		}

		public void ShowLeaderboardUI() {
			Console.WriteLine("[gpgs] leaderboards: " + string.Join(", ", Load().leaderboards.Select(l => l.Key + " " + l.Value)));
		}
	}
}

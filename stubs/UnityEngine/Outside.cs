// Stand-in for the Unity engine, which is not here: the stored settings, kept in memory, and what
// reaches outside the game (the player, the browser, the platform's social service, the log), each
// of which prints one line. No sign-in service is here, so the local user is never authenticated
// and no report succeeds. As in the engine, the social service answers only on the main thread, the
// one that runs the frames.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static bool HasKey (string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll () {
			values.Clear();
		}
	}

	public static class Application {
		internal static string levelRequested;
		internal static bool quitRequested;

		public static void LoadLevel (string name) {
			Console.WriteLine("LoadLevel: " + name);
			levelRequested = name;
		}

		public static void Quit () {
			Console.WriteLine("Quit");
			quitRequested = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public class LocalUser {
		public bool authenticated { get { return false; } }
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		internal static Thread mainThread;

		public static void ReportScore (long score, string board, Action<bool> callback) {
			if (Thread.CurrentThread != mainThread)
				return;
			Console.WriteLine("ReportScore: " + score + " to " + board);
			callback(false);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (Thread.CurrentThread != mainThread)
				return;
			Console.WriteLine("ReportProgress: " + achievementID + " " + progress);
			callback(false);
		}

		public static void ShowLeaderboardUI () {
			Console.WriteLine("ShowLeaderboardUI");
		}

		public static void ShowAchievementsUI () {
			Console.WriteLine("ShowAchievementsUI");
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine("Log: " + message);
		}
	}
}

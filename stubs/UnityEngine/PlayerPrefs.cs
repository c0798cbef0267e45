// Stand-in for Unity's PlayerPrefs: string, int and float values by key, written through to
// prefs.json in the data folder that PLAYER_DATA_DIR names (else the user's local data folder),
// so values survive a restart and a test or a try can start clean.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static readonly object sync = new object();

		private static string file {
			get {
				string folder = Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
				if (string.IsNullOrEmpty(folder))
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardGame");
				return Path.Combine(folder, "prefs.json");
			}
		}

		// Each value is kept as its type letter (s, i, f), a colon and its text.
		private static Dictionary<string, string> load() {
			string path = file;
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		private static void set(string key, string value) {
			lock (sync) {
				Dictionary<string, string> prefs = load();
				if (value == null) prefs.Remove(key); else prefs[key] = value;
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllText(file, JsonSerializer.Serialize(prefs));
			}
		}

		private static string get(string key, char type) {
			lock (sync) {
				string value;
				return load().TryGetValue(key, out value) && value[0] == type ? value.Substring(2) : null;
			}
		}

		public static void SetString(string key, string value) { set(key, "s:" + value); }

		public static void SetInt(string key, int value) { set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

		public static string GetString(string key, string defaultValue) { return get(key, 's') ?? defaultValue; }

		public static int GetInt(string key, int defaultValue) {
			string value = get(key, 'i');
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static void DeleteKey(string key) { set(key, null); }

		public static bool HasKey(string key) {
			lock (sync) {
				return load().ContainsKey(key);
			}
		}
	}
}

// Stand-in for Unity's Application: a desktop player. Version and identifier come from the
// settings.json beside the program, the file the game reads its settings from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		private static Dictionary<string, string> settings;

		internal static string setting(string key) {
			if (settings == null) {
				string path = Path.Combine(AppContext.BaseDirectory, "settings.json");
				settings = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
			string value;
			return settings.TryGetValue(key, out value) ? value : "";
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string version { get { return setting("version"); } }

		public static string identifier { get { return setting("identifier"); } }

		// Reachable; stand-in only: a test may set NotReachable to play the device offline.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) {
			delegateMethod("", false, "No advertising identifier on a desktop player");
			return false;
		}
	}
}

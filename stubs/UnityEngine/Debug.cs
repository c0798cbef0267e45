// Plain stand-in of Unity's Debug (one line each on standard output), Time (the player's frame clock) and Input (no keys).
using System;
using System.Diagnostics;

namespace UnityEngine {
	public static class Debug {
		private static string text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Time {
		private static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float unscaledTime { get { return time; } }
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void advance(float dt) {
			frameCount++;
			deltaTime = dt;
			time += dt;
		}

		internal static void reset() {
			time = 0;
			deltaTime = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	// The pointer in screen pixels (from the bottom left), where the player puts the finger.
	public static class Input {
		public static Vector3 mousePosition { get; set; }
	}

	// The player's screen, the size of the canvas the scenes are laid out on.
	public static class Screen {
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}
}

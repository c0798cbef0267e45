// Plain stand-in of the Facebook SDK for Unity (namespace Facebook.Unity), only what CommonLibrary.FacebookConnection
// calls: Init, IsInitialized, IsLoggedIn, LogInWithReadPermissions, LogOut and API. Nobody signs in here: every login
// answers cancelled, IsLoggedIn stays false, and a graph request answers an error. Callbacks run at once.
using System.Collections.Generic;

namespace Facebook.Unity {
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult { }

	public static class FB {
		private class Result : ILoginResult, IGraphResult {
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		}

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return false; } }

		public static void Init(InitDelegate onInitComplete) {
			IsInitialized = true;
			UnityEngine.Debug.Log("Facebook: initialised");
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			UnityEngine.Debug.Log("Facebook: login with read permissions " + string.Join(",", permissions ?? new string[0]) + ": nobody signed in");
			if (callback != null) callback(new Result { Cancelled = true });
		}

		public static void LogOut() {
			UnityEngine.Debug.Log("Facebook: logged out");
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) {
			UnityEngine.Debug.Log("Facebook: " + method + " " + query + ": nobody signed in");
			if (callback != null) callback(new Result { Error = "Nobody signed in" });
		}
	}
}

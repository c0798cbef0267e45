// Plain stand-ins of the outside packages the scripts import: Fabric Crashlytics (logs), and the namespaces
// SimpleJSON and UnityEngine.SocialPlatforms.Impl, which are imported but unused. Facebook.Unity is in Facebook.cs,
// UnityEngine.Purchasing in Purchasing.cs, AppsFlyer in AppsFlyer.cs.
namespace Fabric.Crashlytics {
	public static class Crashlytics {
		public static void RecordCustomException(string name, string reason, string stackTrace) {
			UnityEngine.Debug.Log("Crashlytics: " + name + ": " + reason);
		}
	}
}

namespace SimpleJSON {
	public class JSONNode { }
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class Leaderboard { }
}

// Plain stand-ins of the outside packages the scripts import: Fabric Crashlytics (logs), and the namespaces
// Facebook.Unity, SimpleJSON and UnityEngine.SocialPlatforms.Impl, which are imported but unused.
namespace Fabric.Crashlytics {
	public static class Crashlytics {
		public static void RecordCustomException(string name, string reason, string stackTrace) {
			UnityEngine.Debug.Log("Crashlytics: " + name + ": " + reason);
		}
	}
}

namespace Facebook.Unity {
	public static class FB { }
}

namespace SimpleJSON {
	public class JSONNode { }
}

namespace UnityEngine.SocialPlatforms.Impl {
	public class Leaderboard { }
}

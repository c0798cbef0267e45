// Plain stand-in of the rewarded-video ad service: it never has a video to show.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() { return false; }

		public static void Show() { Debug.Log("Advertisement: no video to show"); }
	}
}

using System.Collections.Generic;

namespace CommonLibrary {
	/// <summary>
	/// Facebook sign-in and sign-out.
	/// </summary>
	public class FacebookConnection {

		public interface FacebookLoginCallback {
			void fbLoginUnderProcess();

			void fbLoginComplete(Dictionary<string, object> userData);
		}

		private static readonly FacebookConnection instance = new FacebookConnection();

		public static FacebookConnection Instance {
			get {
				return instance;
			}
		}

		public void login(FacebookLoginCallback callback, string permissions) {
		}

		public void logout() {
		}
	}
}

/*
 * Signs a player in to Facebook and hands the result to a caller's callback. login splits the
 * permission text and starts the SDK if it is not yet initialised; logInWithReadPermissions asks
 * for those permissions, and a good login goes on to requestUserData, which reads the profile.
 * getUserData then copies the profile fields, and getRequestSenders reduces app requests to a list
 * of sender ids. Every failure checked here goes through loginFailed, so fbLoginComplete is called
 * either with the profile or with an ERROR entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

namespace CommonLibrary {
	/// <summary>
	/// Facebook sign-in and sign-out.
	/// </summary>
	public class FacebookConnection {

		/// <summary>
		/// fbLoginUnderProcess is called just before the login dialog is requested, so it is
		/// skipped when the SDK fails to initialise.
		/// </summary>
		public interface FacebookLoginCallback {
			void fbLoginUnderProcess();

			void fbLoginComplete(Dictionary<string, object> userData);
		}

		private static readonly FacebookConnection instance = new FacebookConnection();
		private readonly string CLASSNAME = "FacebookConnection";

		public static FacebookConnection Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// Signs in with the comma separated read permissions, then reads the user's profile. The
		/// callback gets the profile keyed by the FBConstants names, or FBConstants.ERROR with the reason.
		/// </summary>
		public void login(FacebookLoginCallback callback, string permissions) {
			List<string> permissionList = new List<string>();
			// Appending string.Empty turns a null into "", so Split still works. Blank entries are
			// dropped, e.g. "email, ,public_profile" gives [email, public_profile].
			foreach (string permission in (permissions + string.Empty).Split(',')) {
				if (permission.Trim() != string.Empty) {
					permissionList.Add(permission.Trim());
				}
			}
			showLog("login : permissions = " + string.Join(",", permissionList));
			if (FB.IsInitialized) {
				logInWithReadPermissions(callback, permissionList);
			} else {
				// Init can finish without success, so the callback checks IsInitialized again
				// before logging in.
				FB.Init(() => {
					if (FB.IsInitialized) {
						logInWithReadPermissions(callback, permissionList);
					} else {
						loginFailed(callback, "Facebook could not be initialised");
					}
				});
			}
		}

		public void logout() {
			if (FB.IsInitialized && FB.IsLoggedIn) {
				showLog("logout");
				FB.LogOut();
			}
		}

		private void logInWithReadPermissions(FacebookLoginCallback callback, List<string> permissions) {
			callback.fbLoginUnderProcess();
			// The checks run in order: no result, then error text, then a cancelled login or one
			// that left nobody logged in. Only a login that passes all of them goes on to read the
			// profile.
			FB.LogInWithReadPermissions(permissions, (ILoginResult result) => {
				if (result == null) {
					loginFailed(callback, "No answer from Facebook");
				} else if (!string.IsNullOrEmpty(result.Error)) {
					loginFailed(callback, result.Error);
				} else if (result.Cancelled || !FB.IsLoggedIn) {
					loginFailed(callback, "Facebook login cancelled");
				} else {
					requestUserData(callback);
				}
			});
		}

		private void requestUserData(FacebookLoginCallback callback) {
			FB.API(FBConstants.FB_ME_REQUEST, HttpMethod.GET, (IGraphResult result) => {
				if (result == null || !string.IsNullOrEmpty(result.Error) || result.ResultDictionary == null) {
					// Uses the SDK's error text when there is one; a null result or a missing
					// dictionary gets the generic message.
					loginFailed(callback, result == null || string.IsNullOrEmpty(result.Error) ? "No user data from Facebook" : result.Error);
					return;
				}
				showLog("requestUserData : user data received");
				callback.fbLoginComplete(getUserData(result.ResultDictionary));
			});
		}

		/// <summary>
		/// Copies the profile fields that are present. apprequests becomes the list of ids of the users
		/// who sent a request ("data" entries, "from" id), as LoginHandler expects a List of long.
		/// </summary>
		private Dictionary<string, object> getUserData(IDictionary<string, object> me) {
			Dictionary<string, object> userData = new Dictionary<string, object>();
			string[] keys = {
				FBConstants.ID, FBConstants.EMAIL, FBConstants.FIRST_NAME, FBConstants.LAST_NAME, FBConstants.GENDER,
				FBConstants.LINK, FBConstants.TIMEZONE, FBConstants.BUSINESS_TOKEN
			};
			foreach (string key in keys) {
				object value;
				// Missing or null fields are left out, so callers cannot assume every FBConstants
				// key is present.
				if (me.TryGetValue(key, out value) && value != null) {
					userData[key] = value;
				}
			}
			object appRequests;
			if (me.TryGetValue(FBConstants.APP_REQUESTS, out appRequests) && appRequests != null) {
				userData[FBConstants.APP_REQUESTS] = getRequestSenders(appRequests);
			}
			return userData;
		}

		private List<long> getRequestSenders(object appRequests) {
			List<long> senders = new List<long>();
			IDictionary<string, object> requests = appRequests as IDictionary<string, object>;
			// Requests come either as a dictionary holding a "data" list or as a bare list. A
			// string is enumerable, so it is excluded explicitly.
			IEnumerable entries = requests != null && requests.ContainsKey("data") ? requests["data"] as IEnumerable : appRequests as IEnumerable;
			if (entries == null || entries is string) {
				return senders;
			}
			foreach (object entry in entries) {
				object id = entry;
				IDictionary<string, object> request = entry as IDictionary<string, object>;
				if (request != null) {
					IDictionary<string, object> from = request.ContainsKey("from") ? request["from"] as IDictionary<string, object> : null;
					// A dictionary entry gives its from.id; any other entry is taken as the id
					// itself. Ids that fail to parse are skipped and repeats are kept once, e.g.
					// "12", "12", "x" gives [12].
					id = from != null && from.ContainsKey(FBConstants.ID) ? from[FBConstants.ID] : null;
				}
				long senderID;
				if (id != null && long.TryParse(id + string.Empty, out senderID) && !senders.Contains(senderID)) {
					senders.Add(senderID);
				}
			}
			return senders;
		}

		private void loginFailed(FacebookLoginCallback callback, string error) {
			showLog("loginFailed : error = " + error);
			Dictionary<string, object> userData = new Dictionary<string, object>();
			userData[FBConstants.ERROR] = error;
			callback.fbLoginComplete(userData);
		}

		private void showLog(string msg) {
			ParentController.showLog(CLASSNAME + " : " + msg);
		}
	}
}

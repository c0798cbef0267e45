/*
 * Exercises sign-in against the stub server. Tests cover a guest sign-in and the order of its
 * first requests, reopening an earlier table, the desktop Facebook button, server-driven sign-outs
 * and errors, reconnecting after the server stops, popups sent during login, and analytics hits.
 * Assertions read the frames the game sent, its log, screen dumps, and values read or methods
 * called inside the running game.
 */
using System.Linq;
using CommonLibrary;
using GameServerStub;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	public class LoginTests {
		[Fact]
		public void guestSignInReachesTheMainLobby() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();

				JObject request = JObject.Parse(served.frames("GetUserIDRequest").Single().message);
				Assert.Equal("qa.tester", (string) request["name"]);
				Assert.Equal("qa.tester@mail.example", (string) request["email"]);
				// The guest request carries a 20-character device id, idType 10, the game's own
				// session id and version 1.0.0.
				Assert.Equal(20, ((string) request["deviceId"]).Length);
				Assert.Equal(10, (int) request["idType"]);
				Assert.Equal(served.game.get("GameData.Instance.sessionId"), (string) request["sessionId"]);
				Assert.Equal("1.0.0", (string) request["versionNo"]);
				// Distinct keeps each name at its first occurrence, so the first four entries give
				// the order in which each kind of frame first arrived, with repeats such as
				// heartbeats collapsed.
				string[] order = served.received.Select(f => GameServer.messageName(f.classID)).Distinct().ToArray();
				Assert.Equal(new[] { "GetUserIDRequest", "HandShake", "HeartBeatRequest", "UCMainLobbyRequest" }, order.Take(4));
				long playerID = JObject.Parse(served.frames("HandShake").Single().message)["playerID"].Value<long>();
				// The handshake's player id must exceed 1000 and must match the one the game
				// stored in UserData.
				Assert.True(playerID > 1000);
				Assert.Equal(playerID, served.game.get("CommonLibrary.UserData.Instance.playerID"));
				Assert.Contains("LoginFlowUtil : startLogin", served.game.log);
			}
		}

		[Theory]
		[InlineData(3, 9)]
		[InlineData(1, 5)]
		[InlineData(2, 7)]
		public void aTableFromBeforeOpensItsGame(int gid, int scene) {
			using (ServedGame served = new ServedGame()) {
				// Exactly one account request is sent, and it names the game of the reopened
				// table.
				served.signInAtTable(gid, scene);
				Assert.Equal(gid, JObject.Parse(served.frames("AccountDetailRequest").Single().message)["gid"].Value<int>());
			}
		}

		[Fact]
		public void facebookOnDesktopGoesTheGuestWayAfterHalfASecond() {
			using (ServedGame served = new ServedGame()) {
				// After 0.3 s the Facebook button is disabled and login has not started. Within
				// ten seconds the same guest request is sent and the lobby (scene 3) loads.
				string screen = served.game.run("wait 2", "call SigninController.clickOnFaceBookButton", "wait 0.3", "dump");
				Assert.Contains("SigninController/facebookLoginBtn button(off)", screen);
				Assert.DoesNotContain("startLogin", served.game.log);

				Assert.True(served.waitForScene(3, 10), served.game.log);
				Assert.Equal("qa.tester", (string) JObject.Parse(served.frames("GetUserIDRequest").Single().message)["name"]);
			}
		}

		[Fact]
		public void theServerCanSignThePlayerOut() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.server.send(served.id("MessageServices.CMD_MULTI_LOGIN_REQ"), "{}");
				// A multi-login request returns to sign-in (scene 2) and shows the multiple-login
				// notice.
				Assert.True(served.waitForScene(2, 3));
				Assert.Contains("SigninController/multiplelogin\n", served.game.run("wait 0.2", "dump"));

				served.signInAsGuest();
				served.server.send(served.id("MessageServices.CMD_ERROR"), "{\"errorCode\":2,\"errorInfo\":\"\"}");
				// Error code 2 leaves the player in the lobby for at least two seconds.
				Assert.False(served.waitForScene(2, 2));

				// errorInfo is itself a JSON string, so its quotes are escaped twice: once for C#
				// and once for the outer frame.
				string limited = "{\\\"text\\\":\\\"Guest play is limited\\\",\\\"imageURL\\\":\\\"\\\"}";
				served.server.send(served.id("MessageServices.CMD_ERROR"), "{\"errorCode\":1,\"errorInfo\":\"" + limited + "\"}");
				Assert.True(served.waitForScene(2, 3));
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("/NfbloginScript(Clone)/text1 text=\"Guest play is limited\"", screen);
				Assert.Contains("/NfbloginScript(Clone)/name text=\"qa.tester\"", screen);
				Assert.DoesNotContain("SigninController/multiplelogin", screen);
			}
		}

		[Fact]
		public void aLostConnectionReconnectsAndSignsInAgain() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.server.stop();
				string screen = "";
				// Polls every half second, for up to 15 s, until the disconnection popup appears.
				// While reconnecting it shows no refresh button.
				for (int i = 0; i < 30 && !screen.Contains("DisconnectionPopup"); i++)
					screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("/DisconnectionPopup(Clone)/messageText text=\"Connection lost. Reconnecting...\"", screen);
				Assert.DoesNotContain("refreshButton", screen);

				served.startServer();
				for (int i = 0; i < 20 && screen.Contains("DisconnectionPopup"); i++)
					screen = served.game.run("wait 0.5", "dump");
				Assert.DoesNotContain("DisconnectionPopup", screen);
				// A second GetUserIDRequest shows that the reconnect signed in again before the
				// lobby returned.
				Assert.Equal(2, served.frames("GetUserIDRequest").Length);
				Assert.True(served.waitForScene(3, 10));
			}
		}

		[Theory]
		[InlineData("MessageTypes.VERSION_UPDATE_RESPONSE", "Update available")]
		[InlineData("FrameWork.AppID.DISCONNECTION_PAGE", "Under maintenance")]
		public void versionUpdateAndDowntimeShowDuringLogin(string message, string header) {
			using (ServedGame served = new ServedGame()) {
				// The message is sent the moment the handshake arrives, so the popup has to appear
				// while login is still running.
				served.server.frameReceived += frame => {
					if (GameServer.messageName(frame.classID) == "HandShake")
						served.server.send(served.id(message), "{}");
				};
				served.game.run("wait 2", "call SigninController.clickOnGuestButton");
				string screen = "";
				for (int i = 0; i < 20 && !screen.Contains("InformationPopup"); i++)
					screen = served.game.run("wait 0.2", "dump");
				Assert.Contains("/InformationPopup(Clone)/headerText text=\"" + header + "\"", screen);
			}
		}

		[Fact]
		public void analyticsReachTheTrackingAddress() {
			using (ServedGame served = new ServedGame()) {
				served.game.run("wait 2", "call SigninController.clickOnGuestButton", "wait 1");
				string sid = (string) served.game.get("GameData.Instance.sessionId");
				// Launch and sign-in-loaded hits have empty st fields and uid 0. The click hit
				// names Guest in st1.
				Assert.Contains(served.tracked, t => t.StartsWith("/a?st1=&st2=&st3=") && t.Contains("&n=AppLaunch&") && t.EndsWith("&sid=" + sid + "&uid=0"));
				Assert.Contains(served.tracked, t => t.StartsWith("/a?st1=&st2=&st3=") && t.Contains("&n=SignInLoaded&"));
				Assert.Contains(served.tracked, t => t.StartsWith("/a?st1=Guest&") && t.Contains("&n=SignInClicked&"));

				object tracking = served.game.type("TrackingUtility").GetMethod("getInstance").Invoke(null, null);
				var data = new System.Collections.Generic.Dictionary<string, string> { { "st1", "" }, { "n", "Custom Event" } };
				// A hand-made event with an empty st1 and a spaced name is tracked as st1=na with
				// the space form-encoded as "+".
				tracking.GetType().GetMethod("trackData", new[] { data.GetType(), typeof(string) }).Invoke(tracking, new object[] { data, "/a" });
				served.game.run("wait 1");
				Assert.Contains(served.tracked, t => t.StartsWith("/a?st1=na&n=Custom+Event&sid=" + sid + "&uid="));
			}
		}
	}
}

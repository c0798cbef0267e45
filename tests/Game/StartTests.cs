using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	public class StartTests {
		[Fact]
		public void splashLoadsStepByStepThenOpensSignIn() {
			using (PlayerSession game = new PlayerSession()) {
				string screen = game.run("wait 3", "dump");

				string[] steps = Regex.Matches(game.log, @"percentVal = ([\d.]+) : percent = [\d.]+ : msgToShow = (.*)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value.Trim()).ToArray();
				Assert.Equal(new[] {
					"0.16666667 Preparing your tables", "0.33333334 Stacking Chips", "0.5 Stacking Chips",
					"0.75 Adding Awesomeness", "1 Bringing the dealer",
				}, steps);
				Assert.Matches(@"/a\?st1=&st2=&st3=\w{20}&n=AppLaunch&v=&sid=\w+&uid=0", game.log);
				Assert.True(game.log.IndexOf("percentVal = 1 ") < game.log.IndexOf("SwitchScene 1 -> 2"));

				Assert.StartsWith("scene 2\\n", screen.Replace("\n", "\\n"));
				Assert.Contains("SigninController/guestLoginBtn button\n", screen);
				Assert.Contains("SigninController/facebookLoginBtn button\n", screen);
				Assert.DoesNotContain("multiplelogin", screen);
			}
		}

		[Fact]
		public void guestTapStartsTheGuestLogin() {
			using (PlayerSession game = new PlayerSession()) {
				string screen = game.run("wait 2", "call SigninController.clickOnGuestButton", "wait 0.2", "dump");

				Assert.Contains("SigninController/guestLoginBtn button(off)\n", screen);
				Assert.Contains("SigninController/facebookLoginBtn button\n", screen);
				Assert.Contains("PopupLayer/_busyCursorLayer", screen);
				Assert.Contains("AudioPlayer : play BUTTON_CLICK", game.log);
				Assert.Contains("email:qa.tester@mail.example", game.log);
				Assert.Contains("LoginFlowUtil : startLogin", game.log);
			}
		}

		[Fact]
		public void guestTapWithoutDeviceIdAsksForFacebook() {
			using (PlayerSession game = new PlayerSession()) {
				game.run("wait 2");
				game.set("CommonLibrary.DeviceData.Instance.deviceID", "");
				string screen = game.run("call SigninController.clickOnGuestButton", "wait 0.5", "dump");

				Assert.Contains("/InformationPopup(Clone)/headerText text=\"Login with Facebook\"", screen);
				Assert.Contains("/InformationPopup(Clone)/leftButtonText text=\"Okay\"", screen);
				Assert.DoesNotContain("/rightButton ", screen);
				Assert.Contains("SigninController/guestLoginBtn button\n", screen);
				Assert.DoesNotContain("startLogin", game.log);

				screen = game.run("click leftButton", "wait 0.5", "dump");
				Assert.DoesNotContain("InformationPopup", screen);
			}
		}
	}
}

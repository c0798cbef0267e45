using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests {
	public class StartTests {
		[Fact]
		public void splashLoadsStepByStepThenOpensSignIn() {
			using (PlayerSession game = new PlayerSession()) {
				string screen = game.run("wait 3", "dump");

				// two equal steps (common assets, then teen patti assets), each filling half of the bar
				var steps = Regex.Matches(game.log, @"percentVal = ([\d.]+) : percent = [\d.]+ : msgToShow = (.*)").Select(m => (percent: float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), message: m.Groups[2].Value.Trim())).ToArray();
				// The log lines of the loading bar are parsed into a fraction and a message. There
				// must be more than four steps, their fractions must never go down, one must be
				// exactly 0.5 where the first half ends, and the last must be 1.
				Assert.True(steps.Length > 4);
				Assert.Equal(steps.Select(s => s.percent).OrderBy(p => p), steps.Select(s => s.percent));
				Assert.Contains(0.5f, steps.Select(s => s.percent));
				Assert.Equal(1f, steps.Last().percent);
				Assert.Equal(new[] { "Preparing your tables", "Stacking Chips", "Adding Awesomeness", "Bringing the dealer" }, steps.Select(s => s.message).Distinct());
				// Each message belongs to one quarter of the bar, with the upper bound included.
				// For example, 0.25 is still "Preparing your tables" and 0.3 is "Stacking Chips".
				Assert.All(steps, s => Assert.Equal(s.message, s.percent <= 0.25f ? "Preparing your tables" : s.percent <= 0.5f ? "Stacking Chips" : s.percent <= 0.75f ? "Adding Awesomeness" : "Bringing the dealer"));
				// The app launch is tracked with a 20-character st3 and uid 0.
				Assert.Matches(@"/a\?st1=&st2=&st3=\w{20}&n=AppLaunch&v=&sid=\w+&uid=0", game.log);
				// The bar must reach 1 before the switch from scene 1 to scene 2 is logged.
				Assert.True(game.log.IndexOf("percentVal = 1 ") < game.log.IndexOf("SwitchScene 1 -> 2"));

				// With the newlines escaped, this is the same check as a dump that starts with
				// "scene 2" and a newline.
				Assert.StartsWith("scene 2\\n", screen.Replace("\n", "\\n"));
				Assert.Contains("SigninController/guestLoginBtn button\n", screen);
				Assert.Contains("SigninController/facebookLoginBtn button\n", screen);
				Assert.DoesNotContain("multiplelogin", screen);
			}
		}

		[Fact]
		public void guestTapStartsTheGuestLogin() {
			using (PlayerSession game = new PlayerSession()) {
				// 0.2 s after the tap, the guest button is off and a busy cursor shows. The click
				// sound has played and the login has started.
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
				// With the device id cleared, the guest tap opens a one-button popup instead and
				// the guest button stays on. The login is never started, and the popup's left
				// button closes it.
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

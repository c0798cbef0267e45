/*
 * Drives a signed-in guest through the main lobby and the per-game lobbies. Each test pushes
 * server frames by constant name and then reads three things: the screen dump, the frames the game
 * sent back, and its tracking hits. screenAfter is the shared send, wait and dump step.
 * playButtonWithStakes prepares a game lobby with chips and the shared TEMPLATES, and stake then
 * reads the stake label shown on that lobby's play button. endlessSequences counts looping tween
 * sequences, so a lobby refresh can be shown not to stack extra sheen animations. Each ServedGame
 * is disposed by its using block.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	public class LobbyTests {
		/// <summary>
		/// Path prefix of the main lobby's profile widgets as they appear in a dump.
		/// </summary>
		private const string PROFILE = "LobbyPlayerProfile/";

		/// <summary>
		/// The frame id is resolved from the constant's name. The one-second wait gives the game
		/// time to handle the frame before the dump, and the animated counters and popups checked
		/// by callers depend on it.
		/// </summary>
		private static string screenAfter(ServedGame served, string constant, string json) {
			served.server.send(served.id(constant), json);
			return served.game.run("wait 1", "dump");
		}

		/// <summary>
		/// Counts the frames of that message name sent so far, for tests that check how many
		/// requests went out rather than their contents.
		/// </summary>
		private static int sent(ServedGame served, string name) {
			return served.frames(name).Length;
		}

		// The tween sequences running that never end (the play buttons' sheen).
		private static int endlessSequences(ServedGame served) {
			// Reads DOTween's active tweens through reflection and keeps those whose type is named
			// Sequence. Of those it counts only the ones whose private loops field is negative,
			// which DOTween uses for endless looping.
			return ((IEnumerable) served.game.get("DG.Tweening.DOTween.active")).Cast<object>().Count(tween => tween.GetType().Name == "Sequence"
				&& (int) tween.GetType().GetField("loops", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tween) < 0);
		}

		[Fact]
		public void gameButtonsOpenTheGameLobbies() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				string screen = served.game.run("wait 1.5", "dump");
				foreach (string game in new[] { "TEEN PATTI", "RUMMY", "POKER" })
					Assert.Contains("/scrollContent/" + game + "/playNowText text=\"" + game + "\"", screen);
				Assert.Equal(1f, served.game.get("MainLobbyController.Instance.playNowCanvasGroup.alpha"));

				// Taken before the refresh, so that rebuilding the buttons can be shown to leave
				// the number of endless sheens unchanged.
				int sheens = endlessSequences(served);
				screen = screenAfter(served, "MessageServices.CMD_MAIN_LOBBY_RES", "{\"mainLobbyItemList\":[1,7,3]}");
				Assert.Equal(sheens, endlessSequences(served));
				Assert.Contains("/scrollContent/POKER button", screen);
				Assert.DoesNotContain("RUMMY", screen);
				// Exactly two play-now labels remain, one for teen patti and one for poker, so id
				// 7 adds none and no button is duplicated.
				Assert.Equal(2, screen.Split('\n').Count(line => line.EndsWith("/playNowText text=\"TEEN PATTI\"") || line.EndsWith("/playNowText text=\"POKER\"")));

				served.game.run("click POKER");
				Assert.True(served.waitForScene(8, 5));
				// Last is used because other AccountDetailRequests can precede the one sent on
				// entering the poker lobby; this one carries gid 3.
				Assert.Equal(3, (int) JObject.Parse(served.frames("AccountDetailRequest").Last().message)["gid"]);
				Assert.Equal(3, served.game.get("GameData.Instance.gameId"));
			}
		}

		[Fact]
		public void headerButtonsOpenTheirPopups() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				string screen = served.game.run("click settingsButton", "wait 0.5", "dump");
				Assert.Contains("/SettingsPopup(Clone)/soundText text=\"Sound ON\"", screen);
				Assert.Contains("/SettingsPopup(Clone)/vibrationText text=\"Vibration OFF\"", screen);
				screen = served.game.run("click soundButton", "click vibrationButton", "wait 0.2", "dump");
				Assert.Contains("/SettingsPopup(Clone)/soundText text=\"Sound OFF\"", screen);
				Assert.Contains("/SettingsPopup(Clone)/vibrationText text=\"Vibration ON\"", screen);
				Assert.False((bool) served.game.call("CommonLibrary.LocalStorageUtility", "getBooleanValue", "soundPrefValue"));
				Assert.True((bool) served.game.call("CommonLibrary.CommonData", "getIsVibrationOn"));
				Assert.DoesNotContain("SettingsPopup", served.game.run("click closeButton", "wait 0.5", "dump"));

				screen = served.game.run("click infoButton", "wait 0.5", "dump");
				Assert.Contains("/AboutScript(Clone)/messageOneText text=\"v1.0.0\"", screen);
				// The service and policy buttons are only checked through the OpenURL lines they
				// write to the game log.
				served.game.run("click serviceButton", "click infoButton", "wait 0.5", "click policyButton");
				Assert.Contains("OpenURL https://www.cardgame.example/terms", served.game.log);
				Assert.Contains("OpenURL https://www.cardgame.example/privacy", served.game.log);

				Assert.Contains("/RateUsScript(Clone)", served.game.run("click rateUsButton", "wait 0.5", "dump"));
				screen = served.game.run("click closeButton", "wait 0.5", "click inboxButton", "click backMenuButton", "wait 0.5", "dump");
				// Play buttons are clones that stay on the lobby, so their paths are removed
				// first. Any other "(Clone)/" path would mean a popup was left open after close,
				// inbox and back menu.
				Assert.DoesNotContain("(Clone)/", screen.Replace("PlayButton(Clone)/", ""));
			}
		}

		[Fact]
		public void profileShowsTheNameAndCountsUpTheBalance() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains(PROFILE + "playerName text=\"qa.tester\"", screen);
				Assert.Contains(PROFILE + "tokenCount/text text=\"50\"", screen);

				served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":5000}");
				// After 0.2 s the balance has not yet reached 5,000, and one second later it has,
				// so the value is counted up rather than set at once.
				string counting = served.game.run("wait 0.2", "dump");
				Assert.DoesNotContain(PROFILE + "tokenCount/text text=\"5,000\"", counting);
				Assert.Contains(PROFILE + "tokenCount/text text=\"5,000\"", served.game.run("wait 1", "dump"));

				served.game.run("click RUMMY");
				Assert.True(served.waitForScene(6, 5));
				served.game.run("click backToLobby");
				Assert.True(served.waitForScene(3, 5));
				// Returning from the rummy lobby sends a main lobby request carrying gid 2, the
				// game that was left.
				Assert.Equal(2, (int) JObject.Parse(served.frames("UCMainLobbyRequest").Last().message)["gid"]);
			}
		}

		[Theory]
		[InlineData("abcdefghijklmno", "abcdefghijklmno")]
		[InlineData("abcdefghijklmnop", "abcdefghijklmn...")]
		public void longNamesAreCut(string name, string shown) {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.game.set("CommonLibrary.UserData.Instance.firstName", name);
				Assert.Contains(PROFILE + "playerName text=\"" + shown + "\"\n", screenAfter(served, "MessageServices.CMD_MAIN_LOBBY_RES", "{\"mainLobbyItemList\":[1]}"));
			}
		}

		[Fact]
		public void entryBonusesAndTheConversionAsk() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.game.run("wait 0.5");
				// Sign-in sends one Claim and one CommonAccountUxRequest.
				Assert.Equal(1, sent(served, "Claim"));
				Assert.Equal(1, sent(served, "CommonAccountUxRequest"));

				served.server.send(served.id("MessageServices.CMD_CLAIM_DETAIL_RES"), "{}");
				served.game.run("wait 0.5");
				// An empty claim detail response leads to an account request for gid 0, the main
				// lobby.
				Assert.Equal(0, (int) JObject.Parse(served.frames("AccountDetailRequest").Last().message)["gid"]);
				string screen = screenAfter(served, "MessageServices.CMD_ACCOUNT_DETAILS_RES", "{\"chipsStck\":100,\"timeduration\":60000}");
				// A timeduration of 60000 ms may render as 00:01:00 or, after a second passes, as
				// 00:00:59. The replace folds the first form into 00:00:60 so that one pattern
				// accepts both.
				Assert.Matches("MainLobbyController/lobbyBonusScript/bonusTimeText text=\"00:00:(59|60)\"", screen.Replace("00:01:00", "00:00:60"));
				Assert.Contains("/ConversionAnimPopup(Clone)", screenAfter(served, "MessageServices.CMD_ACCOUNT_CONVERSION_RES", "{}"));

				screenAfter(served, "MessageServices.CMD_MAIN_LOBBY_RES", "{\"mainLobbyItemList\":[1,2,3]}");
				// A further main lobby response claims again but does not repeat the UX request.
				Assert.Equal(2, sent(served, "Claim"));
				Assert.Equal(1, sent(served, "CommonAccountUxRequest"));

				served.game.run("click TEEN PATTI");
				Assert.True(served.waitForScene(4, 5));
				served.game.run("click backToLobby");
				Assert.True(served.waitForScene(3, 5));
				// A round trip through the teen patti lobby sends no third Claim.
				Assert.Equal(2, sent(served, "Claim"));
			}
		}

		[Fact]
		public void lobbyPopupsFromTheServer() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				// Bonus for day 1 is 1,000 and for day 2 is 200000. The current day is 2, marked
				// with "> ", and 200000 is grouped as 2,00,000. The doubled backslash matches a
				// newline that the dump shows escaped.
				string days = "[{\"dayCounter\":1,\"bonusChips\":1000},{\"dayCounter\":2,\"bonusChips\":200000}]";
				served.server.send(served.id("MessageServices.CMD_RETURNING_BONUS_RES"), "{\"returningBonusInfo\":" + days + ",\"dayCounter\":2}");
				string screen = screenAfter(served, "MessageServices.CMD_MAIN_LOBBY_RES", "{\"mainLobbyItemList\":[1]}");
				Assert.Contains("/ReturningBonusPopup(Clone)/daysText text=\"Day 1: 1,000\\n> Day 2: 2,00,000\"", screen);
				served.game.run("click closeButton", "wait 0.5");
				screen = screenAfter(served, "MessageServices.CMD_MAIN_LOBBY_RES", "{\"mainLobbyItemList\":[1]}");
				// Once closed, the returning bonus popup does not come back on the next lobby
				// response.
				Assert.DoesNotContain("ReturningBonusPopup", screen);

				screen = screenAfter(served, "MessageServices.CMD_ADHOC_MSG_RES", "{}");
				Assert.Contains("MainLobbyController/layer1/AdhocIconScript(Clone)", screen);
				Assert.Contains("/AdhocBasePopup(Clone)", screen);

				served.game.set("GameData.Instance.isSwitchGame", true);
				// While isSwitchGame is set, the popup list brings no rate-us popup.
				Assert.DoesNotContain("RateUsScript", screenAfter(served, "MessageServices.CMD_POPUP_LIST_RES", "{}"));
				served.game.set("GameData.Instance.isSwitchGame", false);
				// inviteFriendEnabled from this lobby response is what makes the next popup list
				// also show the invite-friends information popup.
				served.server.send(served.id("MessageServices.CMD_MAIN_LOBBY_RES"), "{\"mainLobbyItemList\":[1],\"inviteFriendEnabled\":true}");
				screen = screenAfter(served, "MessageServices.CMD_POPUP_LIST_RES", "{}");
				Assert.Contains("/RateUsScript(Clone)", screen);
				Assert.Contains("/InformationPopup(Clone)/headerText text=\"Invite friends\"", screen);
			}
		}

		// Antes 100, 500 and 2000 at tables of five; 300 at a table of two, which the arrows skip.
		private const string TEMPLATES = "{\"templateList\":[{\"templateId\":11,\"ante\":100,\"minBuyin\":1000,\"maxPlayer\":5},"
			+ "{\"templateId\":14,\"ante\":300,\"minBuyin\":3000,\"maxPlayer\":2},{\"templateId\":12,\"ante\":500,\"minBuyin\":5000,\"maxPlayer\":5},"
			+ "{\"templateId\":13,\"ante\":2000,\"minBuyin\":20000,\"maxPlayer\":5}]}";

		// The game lobby's play button with the templates and the chips given; returns its name.
		private static string playButtonWithStakes(ServedGame served, string game, int lobby, long chips) {
			// Opens the game's lobby and sends chips before templates, then waits for both. The
			// return value is the play button's name: "PLAY NOW" in the teen patti lobby (scene 4)
			// and "Rummy:PLAY NOW" otherwise.
			served.signInAsGuest();
			served.game.run("click " + game);
			Assert.True(served.waitForScene(lobby, 5));
			served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":" + chips + "}");
			served.server.send(served.id("MessageServices.CMD_GET_ALL_TEMPLATE_RES"), TEMPLATES);
			served.game.run("wait 1");
			return lobby == 4 ? "PLAY NOW" : "Rummy:PLAY NOW";
		}

		private static string stake(string screen, string button) {
			// Returns the digits of the stake label, or an empty string when the button has no
			// such label, since a failed match has an empty group.
			return Regex.Match(screen, "/" + Regex.Escape(button) + "/stakeBar/stakeValue/text text=\"(\\d+)\"").Groups[1].Value;
		}

		[Theory]
		[InlineData("TEEN PATTI", 4, 5)]
		[InlineData("RUMMY", 6, 7)]
		public void thePlayButtonStepsTheStakesAndPlaysTheOneShown(string game, int lobby, int table) {
			using (ServedGame served = new ServedGame()) {
				string button = playButtonWithStakes(served, game, lobby, 5000);
				string screen = served.game.run("dump");
				// The lowest ante, 100, shows first, with the left arrow off and the right arrow
				// on.
				Assert.Equal("100", stake(screen, button));
				Assert.Contains(button + "/stakeBar/rightArrow fill=1 button\n", screen);
				Assert.Contains(button + "/stakeBar/leftArrow fill=1 button(off)\n", screen);

				// One step right goes from 100 to 500. It skips the 300 template because that
				// table seats two.
				Assert.Equal("500", stake(served.game.run("click rightArrow", "wait 0.5", "dump"), button));
				Assert.True(TestSupport.waitFor(() => served.tracked.Any(t => t.Contains("n=TableIncrease&v=100"))));
				Assert.Equal("100", stake(served.game.run("click leftArrow", "wait 0.5", "dump"), button));

				served.game.run("click " + button);
				Assert.True(served.waitForScene(table, 5));
				// Playing the stake shown after stepping back joins template 11, the ante-100 one.
				Assert.Equal(11, (int) JObject.Parse(served.frames("JoinTableRequest").Single().message)["templateId"]);
			}
		}

		[Fact]
		public void aStakeAboveTheChipsSendsNothingAndTheLastPlayedStakeComesBack() {
			using (ServedGame served = new ServedGame()) {
				string button = playButtonWithStakes(served, "TEEN PATTI", 4, 300);
				// With 300 chips the arrow still moves to 500. Resending the templates keeps 500
				// rather than resetting to 100.
				served.game.run("click rightArrow", "wait 0.5");
				served.server.send(served.id("MessageServices.CMD_GET_ALL_TEMPLATE_RES"), TEMPLATES);
				Assert.Equal("500", stake(served.game.run("wait 1", "dump"), button));

				string screen = served.game.run("click " + button, "wait 1", "dump");
				// The popup asks for 5,000, the minBuyin of the ante-500 template. The scene stays
				// at 4 and no join request is sent.
				Assert.Contains("/NotEnoughChipsPopup(Clone)/minimumNeededLabel/text text=\"5,000\"", screen);
				Assert.StartsWith("scene 4\n", screen);
				Assert.Empty(served.frames("JoinTableRequest"));
			}
		}
	}
}

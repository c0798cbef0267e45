/*
 * Tests the mega bonus tag on the main lobby's poker button, its popups and the reminder
 * notifications the game logs. It also tests the switch-game offers sent in the teen patti lobby
 * and at the poker table. details builds a poker (gid 3) bonus frame with a target of five games
 * and a 50000 reward. offer builds a switch frame with two options: rummy with a 5000 reward and
 * no limit, and teen patti "Low Stakes" with a 2000 limit and no reward. megaBonusLobby turns the
 * feature on with a main lobby response before sending the details.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	// The mega bonus on the main lobby's play buttons, and the offers to switch to another game.
	public class MegaBonusAndSwitchTests {
		/// <summary>
		/// Path of the bonus tag under the poker play button.
		/// </summary>
		private const string TAG = "/scrollContent/POKER/bottomTag/";
		private const string MEGA_POPUP = "PopupLayer/_layer1/MegaBonusPopUp(Clone)/";

		private static string afterFrame(ServedGame served, string constant, string json) {
			served.server.send(served.id(constant), json);
			return served.game.run("wait 1", "dump");
		}

		// The main lobby with the mega bonus on, and the details of a poker bonus of 5 games.
		private static string megaBonusLobby(ServedGame served, int played, long timeLeft) {
			served.signInAsGuest();
			// The flag in this lobby response must arrive before the details, since without it no
			// tag shows.
			served.server.send(served.id("MessageServices.CMD_MAIN_LOBBY_RES"), "{\"mainLobbyItemList\":[1,2,3],\"megaBonusEnabled\":true}");
			served.game.run("wait 2");
			return afterFrame(served, "MessageServices.CMD_MEGA_BONUS_DETAILS_RES", details(played, timeLeft, true));
		}

		private static string details(int played, long timeLeft, bool isNew) {
			// timeLeft is in milliseconds. isNew is lowercased because bool.ToString gives "True",
			// which is not valid JSON.
			return "{\"gid\":3,\"targetedGCount\":5,\"currentGCount\":" + played + ",\"timeLeft\":" + timeLeft + ",\"bonusAmount\":50000,\"gameType\":\"Texas Holdem\",\"bootAmount\":100,\"animationTimer\":2000,\"isNew\":" + isNew.ToString().ToLower() + "}";
		}

		private static string offer(int showPopUp, long autoclosure) {
			// availableSwitchOPtion is spelled as the frame field is. Option 0 goes to rummy and
			// option 1 to teen patti.
			return "{\"showPopUp\":" + showPopUp + ",\"header\":\"Switch\",\"content\":\"Try another game\",\"autoclosure\":" + autoclosure + ",\"availableSwitchOPtion\":["
				+ "{\"targetGid\":2,\"target\":\"Pool 101\",\"targetGameLimit\":0,\"reward\":5000},{\"targetGid\":1,\"target\":\"Low Stakes\",\"targetGameLimit\":2000,\"reward\":0}]}";
		}

		[Fact]
		public void theTagCountsDownOpensItsPopupAndGoesWhenTheTimeRunsOut() {
			using (ServedGame served = new ServedGame()) {
				string screen = megaBonusLobby(served, 2, 5000);
				// With 2 of 5 played the tag shows 3 games left, and 5000 ms reads 00:04 or 00:05
				// after the one-second wait.
				Assert.Contains(TAG + "txtGameLeftNum text=\"3\"", screen);
				Assert.Contains(TAG + "txtGames text=\"Games\"", screen);
				Assert.Matches(TAG + "txtTimeLeft/timeText text=\"00:0[45]\"", screen);
				Assert.DoesNotContain("/RUMMY/bottomTag", screen);

				screen = served.game.run("click bottomTagBtn", "wait 1", "dump");
				Assert.Matches(TAG + "txtTimeLeft/timeText text=\"00:0[34]\"", screen);
				Assert.Contains(MEGA_POPUP + "bonusTextHolder/noOfGamesText text=\"Complete <color=yellow>3 games</color>\"", screen);
				Assert.Matches(Regex.Escape(MEGA_POPUP) + "txtTimeLeft/timeText text=\"00:0[23]\"", screen);
				Assert.Contains(MEGA_POPUP + "okButton/btnText text=\"Play Now\"", screen);

				// Four more seconds run the time out. The popup turns to its expired text with an
				// Okay button, the tag goes, and the feature flag is cleared.
				screen = served.game.run("wait 4", "dump");
				Assert.Contains(MEGA_POPUP + "expiredTextHolder/noOfGamesText text=\"You've completed only <color=yellow>2</color> out of <color=yellow>5 games</color>\"", screen);
				Assert.Contains(MEGA_POPUP + "okButton/btnText text=\"Okay\"", screen);
				Assert.DoesNotContain("bottomTag", screen);
				Assert.False((bool) served.game.get("GameData.Instance.isMegaBonusEnabled"));
			}
		}

		[Fact]
		public void aCompletedBonusIsClaimedAndItsRewardShown() {
			using (ServedGame served = new ServedGame()) {
				Assert.Contains(TAG + "txtGameLeftNum text=\"0\"", megaBonusLobby(served, 5, 60000));
				string screen = served.game.run("click bottomTagBtn", "wait 0.5", "dump");
				// With 5 of 5 played, tapping the tag sends one claim request and removes the tag
				// without opening the bonus popup.
				Assert.Single(served.frames("MegaBonusClaimRequest"));
				Assert.DoesNotContain("bottomTag", screen);
				Assert.DoesNotContain("MegaBonusPopUp", screen);

				// Counts taken here let the checks look only at what follows the reward frame.
				int accountRequests = served.frames("AccountDetailRequest").Length, logged = served.game.log.Length;
				screen = afterFrame(served, "MessageServices.CMD_MEGA_BONUS_CS_RES", "{\"gid\":3,\"rewardAmt\":50000}");
				Assert.Contains("PopupLayer/_layer1/MegaBonusGotBonus(Clone)/chipAmount text=\"50,000\"", screen);
				Assert.Contains("PopupLayer/_layer1/MegaBonusGotBonus(Clone)/headerText text=\"Poker Mega Bonus\"", screen);
				Assert.Equal(accountRequests + 1, served.frames("AccountDetailRequest").Length);
				// The reward cancels all three reminder ids 1001 to 1003, searched only in the log
				// written after the reward.
				foreach (string id in new[] { "1001", "1002", "1003" })
					Assert.Contains("MegaBonusNotification : cancelNotif : notifID = " + id, served.game.log.Substring(logged));
				Assert.DoesNotContain("MegaBonusGotBonus", served.game.run("click okButton", "wait 0.5", "dump"));
			}
		}

		// A new bonus schedules the reminders that apply, once each; a completed one swaps the one-hour one for the
		// collect one. With the feature off no button shows the tag.
		[Fact]
		public void remindersFollowTheBonus() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				// With the feature never turned on, the details show no tag anywhere.
				Assert.DoesNotContain("bottomTag", afterFrame(served, "MessageServices.CMD_MEGA_BONUS_DETAILS_RES", details(0, 3 * 3600000, true)));
				afterFrame(served, "MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES", "{}");
				// With three hours left, reminder 1001 is due just under 5,400,000 ms away and
				// 1002 just under 7,200,000 ms away, when one hour remains. The free digits allow
				// for time that has passed. 1003 is not scheduled.
				Assert.Matches("scheduleNotif : notifID = 1001 : in ms = 5399\\d{3} : Play 5 games of Texas Holdem and win 50000 chips!", served.game.log);
				Assert.Matches("scheduleNotif : notifID = 1002 : in ms = 719\\d{4} : Only an hour left", served.game.log);
				Assert.DoesNotContain("scheduleNotif : notifID = 1003", served.game.log);

				served.server.send(served.id("MessageServices.CMD_MEGA_BONUS_DETAILS_RES"), details(5, 3600000, false));
				served.server.send(served.id("MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES"), "{}");
				// A completed bonus with an hour left cancels 1002 and schedules 1003 for the full
				// 3600000 ms. Although the notification details arrive twice, each reminder is
				// scheduled only once.
				afterFrame(served, "MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES", "{}");
				Assert.Contains("cancelNotif : notifID = 1002 : wasScheduled = True", served.game.log);
				Assert.Single(served.game.log.Split('\n'), line => line.Contains("scheduleNotif : notifID = 1003 : in ms = 3600000 : Your Mega Bonus of 50000 chips is waiting"));
				Assert.Single(served.game.log.Split('\n'), line => line.Contains("scheduleNotif : notifID = 1001"));
			}
		}

		// In the bonus game's lobby the popup's Play Now seats the player at the first stake that counts for the bonus.
		[Fact]
		public void playNowInTheBonusGamesLobbyJoinsABonusStake() {
			using (ServedGame served = new ServedGame()) {
				megaBonusLobby(served, 2, 60000);
				served.game.run("click POKER");
				Assert.True(served.waitForScene(8, 5));
				served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":50000}");
				// Three templates arrive, and template 8's small blind of 100 equals the bonus's
				// bootAmount.
				afterFrame(served, "MessageServices.CMD_GET_ALL_TEMPLATE_RES", "{\"templateList\":[{\"templateId\":7,\"smallBlind\":50,\"minBuyin\":1000},{\"templateId\":8,\"smallBlind\":100,\"minBuyin\":2000},{\"templateId\":9,\"smallBlind\":500,\"minBuyin\":10000}]}");
				object instantiator = served.game.get("PrefabInstantiator.Instance");
				// The popup is built directly from its prefab on popup layer 1 and then filled and
				// shown through its own methods.
				object popup = instantiator.GetType().GetMethod("getLoadedPrefab").MakeGenericMethod(served.game.type("MegaBonusPopUp"))
					.Invoke(instantiator, new object[] { served.game.get("PopupLayer.Instance.layer1"), false });
				popup.GetType().GetMethod("setData").Invoke(popup, new object[] { "1", false });
				popup.GetType().GetMethod("showPopup").Invoke(popup, new object[] { 0f });
				Assert.Contains(MEGA_POPUP + "okButton/btnText text=\"Play Now\"", served.game.run("wait 0.5", "dump"));
				served.game.run("click okButton");
				Assert.True(served.waitForScene(9, 5));
				// Play Now joins template 8 and opens the poker table, scene 9.
				Assert.Equal(8, (int) JObject.Parse(served.frames("JoinTableRequest").Single().message)["templateId"]);
			}
		}

		[Fact]
		public void aLobbyOfferSwitchesGameWithItsBonus() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.game.run("click TEEN PATTI");
				Assert.True(served.waitForScene(4, 5));
				// showPopUp 0 opens no offer.
				Assert.DoesNotContain("SwithLobbyPopupScript", afterFrame(served, "MessageServices.CMD_TP_SWITCH_POPUP_RES", offer(0, 0)));
				string screen = afterFrame(served, "MessageServices.CMD_TP_SWITCH_POPUP_RES", offer(1, 0));
				const string POPUP = "PopupLayer/_layer1/SwithLobbyPopupScript(Clone)/";
				Assert.Contains(POPUP + "popupTitle text=\"Try another game\"", screen);
				Assert.Contains(POPUP + "option0/gameName text=\"RUMMY\"", screen);
				Assert.Contains(POPUP + "option0/bounsObj/bonusText text=\"5,000\"", screen);
				Assert.DoesNotContain(POPUP + "option0/limit", screen);
				// A reward shows only as a bonus tag and a limit only as a limit line. With two
				// options there is no third row.
				Assert.Contains(POPUP + "option1/limit/gameText text=\"2,000\"", screen);
				Assert.DoesNotContain(POPUP + "option1/bounsObj", screen);
				Assert.DoesNotContain(POPUP + "option2", screen);

				served.game.run("click switch0");
				Assert.True(served.waitForScene(6, 5));
				// Taking the rummy option opens its lobby (scene 6) with an account request for
				// gid 2. The bonus popup then shows the 5,000 reward, and the offer popup and its
				// switch objects are gone.
				Assert.Equal(2, (int) JObject.Parse(served.frames("AccountDetailRequest").Last().message)["gid"]);
				screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("PopupLayer/_layer1/SwitchGameGotBonusPopup(Clone)/chipAmount text=\"5,000\"", screen);
				Assert.Contains("PopupLayer/_layer1/SwitchGameGotBonusPopup(Clone)/headerText text=\"Rummy Bonus\"", screen);
				Assert.DoesNotContain("SwithLobbyPopupScript", screen);
				Assert.DoesNotContain("switchGameObj", screen);
			}
		}

		[Fact]
		public void aTableOfferClosesByItselfAndSwitchesGame() {
			using (ServedGame served = new ServedGame()) {
				served.signInAtTable(3, 9);
				const string POPUP = "PopupLayer/_layer1/SwitchPopupScript(Clone)/";
				string screen = afterFrame(served, "MessageServices.CMD_POKER_SWITCH_POPUP_RES", offer(1, 1500));
				Assert.Contains(POPUP + "option1/tableType text=\"Low Stakes\"", screen);
				Assert.Contains(POPUP + "option0/bonusTag/bonusTxt text=\"5,000\"", screen);
				Assert.DoesNotContain(POPUP + "option1/bonusTag", screen);
				// An autoclosure of 1500 ms closes the table offer within the next second and logs
				// the timeout.
				Assert.DoesNotContain("SwitchPopupScript", served.game.run("wait 1", "dump"));
				Assert.Contains("SwitchPopupScript : closed by Timeout", served.game.log);

				afterFrame(served, "MessageServices.CMD_POKER_SWITCH_POPUP_RES", offer(1, 0));
				served.game.run("click switch1");
				Assert.True(served.waitForScene(4, 5));
				JObject request = JObject.Parse(served.frames("SwitchHandlerRequest").Single().message);
				// The teen patti option switches to gid 1 with template 0 and opens its lobby,
				// scene 4. With no reward, no bonus popup follows.
				Assert.Equal(1, (int) request["targetGID"]);
				Assert.Equal(0, (int) request["targetTempID"]);
				screen = served.game.run("wait 0.5", "dump");
				Assert.DoesNotContain("SwitchPopupScript", screen);
				Assert.DoesNotContain("SwitchGameGotBonusPopup", screen);
			}
		}
	}
}

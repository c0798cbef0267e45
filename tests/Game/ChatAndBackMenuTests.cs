using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	// The chat and the back menu at the three tables (gid 1 teen patti at scene 5, 2 rummy at 7, 3
	// poker at 9), each entered as the login opens a table from before.
	public class ChatAndBackMenuTests {
		private const long OTHER = 501;

		// The table with this player seated (and OTHER, where the table seats others), and the
		// player's predefined chat messages.
		private static ServedGame atTheTable(int gid, int scene, out long me) {
			ServedGame served = new ServedGame();
			served.signInAtTable(gid, scene);
			me = (long) served.game.get("CommonLibrary.UserData.Instance.playerID");
			send(served, "CMD_PRE_DEFINED_MSG_REQ", "{'playerID':" + me + ",'msgDetails':[{'msg':'Well played!','msgId':1,'msgName':'wp'},{'msg':'Good luck!','msgId':2,'msgName':'gl'}]}");
			seat(served, gid, 55, me);
			served.game.run("wait 0.5");
			return served;
		}

		// The frames of a table that seat the player, and its game numbered as the table: teen
		// patti's table info and game, rummy's game (a hand dealt, from the table), poker's table info and game.
		private static void seat(ServedGame served, int gid, long table, long me) {
			if (gid == 1) {
				send(served, "CMD_TP_TABLE_INFO", "{'tableID':" + table + ",'players':[{'seat':3,'playerID':" + me + ",'name':'me','chips':5000},{'seat':0,'playerID':" + OTHER + ",'name':'Asha','chips':800}]}");
				send(served, "CMD_TP_GAME_SETUP", "{'gameId':" + table + ",'dealerID':" + OTHER + ",'jokers':[]}");
			} else if (gid == 2)
				send(served, "CMD_RUMMY_GAME_SETUP", "{'receiverID':" + table + ",'gameId':" + table + ",'jokerCard':'7h','handCards':[['9d','1h']]}");
			else {
				send(served, "CMD_POKER_TABLE_INFO", "{'receiverID':" + table + "}");
				send(served, "CMD_POKER_GAME_SETUP", "{'gameId':" + table + ",'players':[" + me + "," + OTHER + "]}");
			}
		}

		private static void send(ServedGame served, string id, string json) {
			served.server.send(served.id("MessageServices." + id), json.Replace('\'', '"'));
		}

		private static JObject[] sent(ServedGame served, string name) {
			return served.frames(name).Select(f => JObject.Parse(f.message)).ToArray();
		}

		// Where this player's seat shows a chat line.
		private static string myChat(int gid) {
			return new[] { "TeenpattiGameController/teenpattiPlayerViews/chair2", "RummyGameController/rummyPlayerProfiles/seat0", "PokerGameController/pokerSeat/seat0" }[gid - 1] + "/chatText";
		}

		[Theory]
		[InlineData(1, 5)]
		[InlineData(2, 7)]
		[InlineData(3, 9)]
		public void theChatSendsAMessageOrTextAndShowsTheLinesAtTheSeats(int gid, int scene) {
			using (ServedGame served = atTheTable(gid, scene, out long me)) {
				string open = served.game.run("click chatButton", "wait 0.5", "dump");
				const string chat = "/ChatWindowScript/chatViewportContent/customChatMsgBut_";
				Assert.Contains(chat + "0/label text=\"Well played!\"", open);
				Assert.Contains(chat + "1/label text=\"Good luck!\"", open);
				// On the right at rummy with the close button on its left, on the left elsewhere.
				dynamic window = served.game.get("ChatWindowScript.instance");
				Assert.Equal(gid == 2 ? 1f : 0f, (float) window.transform.anchorMin.x);
				dynamic close = served.game.get("ChatWindowScript.instance.closeButton");
				Assert.Equal(gid == 2 ? 0f : 1f, (float) close.transform.anchorMin.x);

				served.game.run("click customChatMsgBut_1", "wait 0.5", "click chatButton", "wait 0.5", "call InputField.set_text hello", "click sendBut", "wait 0.5");
				Assert.DoesNotContain("ChatWindowScript", served.game.run("click chatButton", "wait 0.5", "click sendBut", "wait 0.5", "dump"));
				Assert.True(TestSupport.waitFor(() => served.frames("Chat").Length >= 2));
				Assert.Equal(new[] { "/2/gl/" + gid + "/55", "hello/0//" + gid + "/55" }, sent(served, "Chat").Select(c => c["chatText"] + "/" + c["messageId"] + "/" + c["messageName"] + "/" + c["gameId"] + "/" + c["receiverID"]));

				send(served, "CMD_CHAT_RES", "{'senderId':" + me + ",'messageId':1,'messageName':'wp','chatText':''}");
				Assert.Contains(myChat(gid) + " text=\"Well played!\"", served.game.run("wait 0.5", "dump"));
				Assert.Equal(2, served.frames("Chat").Length);
			}
		}

		// A typed line wins over the message it names; a seat shows only its player's line, for three
		// seconds; a sender not at the table shows nowhere.
		[Fact]
		public void aChatLineShowsAtItsSendersSeatForThreeSeconds() {
			using (ServedGame served = atTheTable(1, 5, out long me)) {
				send(served, "CMD_CHAT_RES", "{'senderId':" + OTHER + ",'messageName':'wp','chatText':'hi'}");
				send(served, "CMD_CHAT_RES", "{'senderId':999,'chatText':'nobody'}");
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("chair4/chatText text=\"hi\"", screen);
				Assert.DoesNotContain(myChat(1), screen);
				Assert.DoesNotContain("nobody", screen);
				Assert.DoesNotContain("chatText", served.game.run("wait 3", "dump"));
			}
		}

		[Theory]
		[InlineData(1, 5, "rummyIcon", "pokerIcon")]
		[InlineData(2, 7, "teenpattiIcon", "pokerIcon")]
		[InlineData(3, 9, "teenpattiIcon", "rummyIcon")]
		public void theBackMenuSwitchesTheTableAndExitsToTheLobby(int gid, int scene, string icon0, string icon1) {
			using (ServedGame served = atTheTable(gid, scene, out long me)) {
				string menu = served.game.run("click backMenuButton", "wait 0.5", "dump");
				Assert.Contains("/BackMenu/gameButton0 fill=1 sprite=" + icon0 + " button", menu);
				Assert.Contains("/BackMenu/gameButton1 fill=1 sprite=" + icon1 + " button", menu);
				Assert.Contains("/BackMenu/switchTableButton/txtSwitchTable text=\"Switch Table\"", menu);

				served.game.run("click switchTableButton", "wait 0.5");
				Assert.True(TestSupport.waitFor(() => served.frames("JoinTableRequest").Length == 1));
				// The tracking names the table's game: the number of its setup.
				Assert.True(TestSupport.waitFor(() => served.tracked.Any(t => t.Contains("_55&st2=BackMenu") && t.Contains("MenuBtnSwitch"))));
				seat(served, gid, 77, me);
				send(served, "CMD_CHAT_RES", "{'senderId':" + me + ",'chatText':'moved'}");
				string moved = served.game.run("wait 1", "dump");
				Assert.Contains(myChat(gid) + " text=\"moved\"", moved);
				Assert.Equal(77, (long) served.game.get("GameData.Instance.currTableID"));

				served.game.run("click backMenuButton", "wait 0.5", "click lobbyButton");
				Assert.True(served.waitForScene(scene - 1, 5), served.game.log);
				Assert.Equal(77, (long) JObject.Parse(served.frames("ToLobbyRequest").Single().message)["receiverID"]);
			}
		}

		// Dealt in at the poker table, then at the teen patti table (through its lobby's play button): the menu says
		// play again for poker, and play for rummy.
		[Fact]
		public void theBackMenuMarksTheGamesPlayed() {
			using (ServedGame served = atTheTable(3, 9, out long me)) {
				served.game.run("click backMenuButton", "wait 0.5", "click gameButton0");
				Assert.True(served.waitForScene(4, 5), served.game.log);
				send(served, "CMD_ACCOUNT_DETAILS_RES", "{'chipsStck':5000}");
				send(served, "CMD_GET_ALL_TEMPLATE_RES", "{'templateList':[{'templateId':11,'ante':100,'minBuyin':1000,'maxPlayer':5}]}");
				served.game.run("wait 1", "click PLAY NOW");
				Assert.True(served.waitForScene(5, 5), served.game.log);
				string menu = served.game.run("click backMenuButton", "wait 0.5", "dump");
				Assert.Contains("/BackMenu/gameButton0/playText fill=1 sprite=playText\n", menu);
				Assert.Contains("/BackMenu/gameButton1/playText fill=1 sprite=playAgainText\n", menu);
			}
		}

		// Offline a game icon only closes the menu; online it sends the switch to that game and opens its lobby.
		[Theory]
		[InlineData(1, 5, 8)]
		[InlineData(2, 7, 8)]
		[InlineData(3, 9, 6)]
		public void aGameIconOfTheBackMenuSwitchesToThatGame(int gid, int scene, int lobby) {
			using (ServedGame served = atTheTable(gid, scene, out long me)) {
				Type application = served.game.type("UnityEngine.Application");
				application.GetProperty("internetReachability").SetValue(null, Enum.Parse(served.game.type("UnityEngine.NetworkReachability"), "NotReachable"));
				string offline = served.game.run("click backMenuButton", "wait 0.5", "click gameButton1", "wait 1", "dump");
				Assert.StartsWith("scene " + scene + "\n", offline);
				Assert.DoesNotContain("BackMenu", offline);
				Assert.Empty(served.frames("SwitchHandlerRequest"));

				application.GetProperty("internetReachability").SetValue(null, Enum.Parse(served.game.type("UnityEngine.NetworkReachability"), "ReachableViaLocalAreaNetwork"));
				served.game.run("click backMenuButton", "wait 0.5", "click gameButton1");
				Assert.True(served.waitForScene(lobby, 5), served.game.log);
				Assert.Equal(lobby / 2 - 1, (int) JObject.Parse(served.frames("SwitchHandlerRequest").Single().message)["targetGID"]);
			}
		}
	}
}

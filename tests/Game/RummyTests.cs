using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GameServerStub;
using Xunit;

namespace Tests {
	public class RummyTests {
		// Groups: 9d + the ace to 3 of hearts, 5s 6s and a printed joker, two nines, and 4d 7c 11s 13d
		// (7c a joker by the wild joker 7h).
		private const string HAND = "[[\"9d\",\"1h\",\"2h\",\"3h\"],[\"5s\",\"6s\",\"j\"],[\"9c\",\"9h\"],[\"4d\",\"7c\",\"11s\",\"13d\"]]";

		// The table of a game left before: the login opens the rummy table.
		private static ServedGame atTheTable() {
			ServedGame served = new ServedGame();
			served.server.frameReceived += frame => {
				if (GameServer.messageName(frame.classID) == "AccountDetailRequest")
					served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":5000}");
			};
			served.signInAtTable(2, 7);
			return served;
		}

		// Deals the hand and waits until the group bars are in place.
		private static string deal(ServedGame served, string hand) {
			served.server.send(served.id("MessageServices.CMD_RUMMY_GAME_SETUP"), "{\"gameId\":9,\"jokerCard\":\"7h\",\"handCards\":" + hand + "}");
			return served.game.run("wait 2.5", "dump");
		}

		private static string[] matches(string screen, string pattern) {
			return Regex.Matches(screen, pattern).Select(m => m.Groups[1].Value).ToArray();
		}

		// The colour of each bar shown, in order.
		private static string[] bars(string screen) {
			return matches(screen, @"/RummyGroupHolder\d/middleBar fill=1 sprite=(\w+)MiddleBar");
		}

		private static bool touchesOn(ServedGame served) {
			return (bool) served.game.get("RummyHandCards.Instance.cardsTouchEnabled");
		}

		[Fact]
		public void myHandShowsInGroupsWithABarUnderEach() {
			using (ServedGame served = atTheTable()) {
				string screen = deal(served, HAND);
				Assert.Equal("9d 1h 2h 3h 5s 6s j 9c 9h 4d 7c 11s 13d".Split(' '), matches(screen, @"RummySingleCard\(Clone\)/cardView fill=1 sprite=(\w+)"));
				Assert.Equal(new[] { "7c" }, matches(screen, @"sprite=(\w+)\n[^\n]*RummySingleCard\(Clone\)/jokerView"));
				Assert.Equal(new[] { "red", "green", "red", "red" }, bars(screen));
				Assert.Equal(new[] { "0/leftEdge", "3/rightEdge" }, matches(screen, @"RummyGroupHolder(\d/\w+) fill=1 sprite=\w+SharpEdge"));

				// The bars run from one screen edge to the other, each starting where the one before ends.
				float end = (int) served.game.get("GameData.LEFT_END");
				foreach (dynamic bar in ((IEnumerable) served.game.get("RummyGroupHolderPrefab.pool")).Cast<dynamic>().Where(b => b.gameObject.activeSelf)) {
					Assert.Equal(end, bar.transform.localPosition.x - bar.transform.sizeDelta.x / 2, 3);
					end = bar.transform.localPosition.x + bar.transform.sizeDelta.x / 2;
				}
				Assert.Equal((int) served.game.get("GameData.RIGHT_END"), end, 3);
				Assert.True(touchesOn(served));
			}
		}

		// The player's finger on the Nth card of the hand, dragged to the screen point (pixels from the bottom left) of
		// hand slot k.
		private static string drag(ServedGame served, int card, int slot) {
			float x = (int) served.game.get("UnityEngine.Screen.width") / 2f + (float) served.game.get("RummyHandCards.Instance.transform.position.x")
				+ (float) served.game.get("RummyGameData.CARD_START_X") + slot * (float) served.game.call("RummyHandCardsModel.Instance", "getCardGap");
			return "drag RummySingleCard(Clone)#" + card + " " + x.ToString(CultureInfo.InvariantCulture) + " 100";
		}

		[Fact]
		public void aCardDraggedOverAnotherGroupJoinsIt() {
			using (ServedGame served = atTheTable()) {
				deal(served, "[[\"9d\"],[\"1h\",\"2h\",\"3h\"],[\"5s\",\"6s\",\"j\"],[\"9c\",\"9h\"]]");
				// 9d, alone in its group, over 9c (slot 7): it joins the nines and its group goes.
				served.game.run(drag(served, 0, 7));
				Assert.False(touchesOn(served));
				// A press while the hand is laid out again does nothing.
				string screen = served.game.run(drag(served, 0, 8), "wait 2.5", "dump");
				string[] hand = "1h 2h 3h 5s 6s j 9d 9c 9h".Split(' ');
				Assert.Equal(hand, matches(screen, @"RummySingleCard\(Clone\)/cardView fill=1 sprite=(\w+)"));
				Assert.Equal(new[] { "green", "green", "green" }, bars(screen));
				Assert.True(touchesOn(served));

				// 2h released over its own place: nothing changes.
				screen = served.game.run(drag(served, 1, 1), "wait 2.5", "dump");
				Assert.Equal(hand, matches(screen, @"RummySingleCard\(Clone\)/cardView fill=1 sprite=(\w+)"));
				Assert.Equal(new[] { "green", "green", "green" }, bars(screen));
			}
		}

		[Fact]
		public void barColoursFollowTheMeldRules() {
			using (ServedGame served = atTheTable()) {
				// Pure sequences with the ace high and low, a sequence that wraps round, jokers filling a
				// gap, the wild joker's 7c in its own place, a set of four, a set with a suit twice, a
				// set completed by the wild joker's 7d.
				string screen = deal(served, "[[\"1s\",\"13s\",\"12s\"],[\"1d\",\"2d\",\"3d\"],[\"12c\",\"13c\",\"1c\",\"2c\"],[\"4h\",\"j\",\"6h\"],"
					+ "[\"6c\",\"7c\",\"8c\"],[\"10d\",\"10s\",\"10h\",\"10c\"],[\"5d\",\"5s\",\"5d\"],[\"3c\",\"3h\",\"7d\"]]");
				Assert.Equal("green green red green green green red green".Split(' '), bars(screen));
				// Five of a number, two cards, two suits, too few jokers for the gap, just enough.
				screen = deal(served, "[[\"8s\",\"8h\",\"8d\",\"8c\",\"j\"],[\"2s\",\"3s\"],[\"4s\",\"5h\",\"6s\"],[\"9h\",\"j\",\"j\",\"13h\"],[\"9h\",\"j\",\"j\",\"12h\"]]");
				Assert.Equal("red red red red green".Split(' '), bars(screen));
			}
		}

		[Fact]
		public void aDroppedCardTakesTheSlotItIsOver() {
			using (ServedGame served = atTheTable()) {
				deal(served, HAND);
				dynamic hand = served.game.call("RummyHandCardsModel.Instance", "getHandCards");
				float start = (float) served.game.get("RummyGameData.CARD_START_X"), gap = (float) served.game.call("RummyHandCardsModel.Instance", "getCardGap");
				// 1h over 3h, in its own group: it goes after 3h. Then the two nines over 9d, each before
				// it: their group, left empty, goes.
				foreach (var (group, index, slot) in new[] { (0, 1, 3), (2, 0, 0), (2, 0, 0) }) {
					dynamic card = hand[group][index];
					card.mouseDown();
					card.setPosition(start + slot * gap, 0f);
					card.mouseUp();
					served.game.run("wait 2");
				}
				string screen = served.game.run("dump");
				Assert.Equal("9h 9c 9d 2h 3h 1h 5s 6s j 4d 7c 11s 13d".Split(' '), matches(screen, @"RummySingleCard\(Clone\)/cardView fill=1 sprite=(\w+)"));
				Assert.Equal(new[] { "red", "green", "red" }, bars(screen));
			}
		}

		[Fact]
		public void aResultOfTheDealsTournamentShowsItsPopup() {
			using (ServedGame served = atTheTable()) {
				long me = (long) served.game.get("CommonLibrary.UserData.Instance.playerID");
				served.server.send(served.id("MessageServices.CMD_RUMMY_TRN_PLAYER_LIST"), "{\"trnPlayerList\":[{\"playerId\":" + me + ",\"status\":0,\"rank\":1}]}");
				string result = "{\"trnPlayerList\":[{\"playerId\":7,\"status\":1,\"rank\":1},{\"playerId\":" + me + ",\"status\":1,\"rank\":2,\"chipsWon\":12500000}]}";
				served.server.send(served.id("MessageServices.CMD_RUMMY_TRN_PLAYER_LIST"), result);
				served.server.send(served.id("MessageServices.CMD_RUMMY_TRN_PLAYER_LIST"), result);
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("seat0/chipCount/text text=\"5,000\"", screen);
				string popup = "PopupLayer/_layer1/DealsRummyTournamentResultPopup(Clone)";
				Assert.Single(Regex.Matches(screen, Regex.Escape(popup) + "\n"));
				Assert.Equal(new[] { "rank2", "chipValueTxt text=\"12.5M\"", "continueBtn", "lobbyBtn" },
					matches(screen, Regex.Escape(popup) + @"/(rank\d|chipValueTxt[^\n]*|\w+Btn)( fill|\n)"));

				screen = served.game.run("wait 0.8", "dump");
				Assert.Contains(popup + "/chipFlyAnim", screen);
				Assert.DoesNotContain("seat0/chipCount/text text=\"12,505,000\"", screen);
				Assert.Contains("seat0/chipCount/text text=\"12,505,000\"", served.game.run("wait 2.5", "dump"));

				served.game.run("click continueBtn", "wait 0.5");
				Assert.False((bool) served.game.get("RummyGameData.Instance.isDRResultPopupOpened"));
				served.server.send(served.id("MessageServices.CMD_RUMMY_TRN_PLAYER_LIST"), "{\"trnPlayerList\":[{\"playerId\":" + me + ",\"status\":1,\"rank\":4}]}");
				screen = served.game.run("wait 0.5", "dump");
				Assert.DoesNotContain("DealsRummyTournamentResultPopup", screen);
				Assert.Contains("DealsRummyTournamentLostPopup(Clone)/infoText text=\"You've finished in 4th place.\"", screen);
				Assert.DoesNotContain("okayBtn", screen);

				Assert.DoesNotContain("DealsRummyTournamentLostPopup", served.game.run("click lobbyBtn", "wait 0.5", "dump"));
				Assert.True(TestSupport.waitFor(() => served.tracked.Any(t => t.Contains("&st2=Game&st3=" + (int) served.game.type("CLOSE_TYPE").GetField("CLOSE_TAP_SCREEN").GetValue(null) + "&n=DRResultClose"))));
			}
		}
	}
}

/*
 * Drives a hand at the poker table by building the server's frames as JSON strings and sending
 * them through the test server, then running player commands (wait, click, call, dump) and
 * checking the printed screen dump or game objects reached by reflection. atTheTable signs in at
 * the table and sends the setup and table info, and the caller disposes the ServedGame it returns.
 * notif, turn and played build the frames of a turn. plays reads back the actions the client sent,
 * and shown lists the action buttons in a dump.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GameServerStub;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	// A hand at the poker table (scene 9), entered as the login opens a table from before; the
	// server's frames are typed by each test.
	public class PokerTests {
		/// <summary>
		/// Path prefix of the bottom bar's objects in a dump. shown and most asserts build on it.
		/// </summary>
		private const string BAR = "PokerGameController/bottomBar/";
		/// <summary>
		/// Second of the three players that atTheTable seats. The tests expect its turn timer on
		/// seat1.
		/// </summary>
		private const long OTHER = 2002;

		/// <summary>
		/// The signed-in player's id is read from the game and put first in the player list, and
		/// the tests then find it at seat0. receiverID 55 comes back both in the TableID label and
		/// in every GamePlayMessage. The buy-ins 1000 and 20000 show as "1K" and "20K".
		/// </summary>
		private static ServedGame atTheTable(out long me) {
			ServedGame served = new ServedGame();
			served.signInAtTable(3, 9);
			me = (long) served.game.get("CommonLibrary.UserData.Instance.playerID");
			send(served, "GAME_SETUP", "{\"gameId\":7,\"players\":[" + me + "," + OTHER + ",2003]}");
			send(served, "TABLE_INFO", "{\"receiverID\":55,\"jackpotValue\":50,\"minBuyin\":1000,\"maxBuyin\":20000}");
			return served;
		}

		private static void send(ServedGame served, string command, string json) {
			// The command is appended to "MessageServices.CMD_POKER_", and that name is resolved
			// to a message id, e.g. "GAME_PLAY" becomes CMD_POKER_GAME_PLAY.
			served.server.send(served.id("MessageServices.CMD_POKER_" + command), json);
		}

		private static void notif(ServedGame served, long player, long bet = 0, long timeout = 10000) {
			// Marks whose turn it is. betAmount drives the pre-selections, and playTimeout the
			// turn timer: with 4000 the timer test expects a fill of 0.15 to 0.5 after waiting
			// 1.1.
			send(served, "GAME_PLAY_NOTIF", "{\"playingUser\":" + player + ",\"playTimeout\":" + timeout + ",\"betAmount\":" + bet + "}");
		}

		private static void turn(ServedGame served, string flags, long call = 0, string bets = "") {
			// flags is pasted verbatim inside the braces, e.g. "\"fold\":true,\"check\":true".
			// allInValue is fixed at 4000, so the all-in button shows "4,000" and sends "5/4000".
			// With the empty default, betAmounts is an empty array.
			send(served, "GAME_PLAY_TURN", "{" + flags + ",\"callValue\":" + call + ",\"allInValue\":4000,\"betAmounts\":[" + bets + "]}");
		}

		private static void played(ServedGame served, long player, int action, long amount) {
			// Reports a move. Sent for the signed-in player, it ends that player's turn and hides
			// the timer.
			send(served, "GAME_PLAY", "{\"playerID\":" + player + ",\"actionType\":" + action + ",\"betAmount\":" + amount + "}");
		}

		// The actions the client sent, as "actionType/betAmount".
		private static string[] plays(ServedGame served) {
			// Codes as the tests use them: fold 0, check 1, call 2, bet 3, a raise sent with the
			// active bet button 4, all-in 5.
			return served.frames("GamePlayMessage").Select(f => JObject.Parse(f.message)).Select(m => m["actionType"] + "/" + m["betAmount"]).ToArray();
		}

		private static string[] shown(string screen) {
			// Multiline anchors each match to a dump line starting with the prefix. \w+ stops at a
			// slash, so child lines such as callButton/callValue are not counted. Names come back
			// in dump order.
			return Regex.Matches(screen, "^" + BAR + "gamePlayButtons/(\\w+) button", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
		}

		// A member of a seat view along a path of fields and properties: "turnTimer.colorFill".
		private static object seat(ServedGame served, int index, string path) {
			// Indexed by seat. In these tests the signed-in player sits at index 0.
			return member(((IList) served.game.get("PokerGameController.Instance.pokerSeat.playerViews"))[index], path);
		}

		/// <summary>
		/// Each name is tried as a property first, then as a field, public or not, instance members
		/// only. A name that is neither fails on the null GetField result.
		/// </summary>
		private static object member(object value, string path) {
			foreach (string name in path.Split('.')) {
				const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				PropertyInfo property = value.GetType().GetProperty(name, flags);
				value = property != null ? property.GetValue(value) : value.GetType().GetField(name, flags).GetValue(value);
			}
			return value;
		}

		/// <summary>
		/// The template's minBuyin of 1000 decides the case: 5000 chips unlock the stake and join
		/// (scene 9, one JoinTableRequest). 500 chips lock it and open the popup without a request.
		/// </summary>
		[Theory]
		[InlineData(5000, "scene 9")]
		[InlineData(500, "NotEnoughChipsPopup")]
		public void theLobbyStakesJoinATableTheChipsAllow(int chips, string result) {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.game.run("click POKER");
				Assert.True(served.waitForScene(8, 5));
				// The lobby asks for templates with gid 3, the same number atTheTable signs in
				// with.
				Assert.Equal(3, (int) JObject.Parse(served.frames("GetAllTemplateRequest").Single().message)["gid"]);
				served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":" + chips + "}");
				served.server.send(served.id("MessageServices.CMD_GET_ALL_TEMPLATE_RES"), "{\"templateList\":[{\"templateId\":7,\"smallBlind\":50,\"minBuyin\":1000,\"maxBuyin\":20000}]}");
				// The wait lets both responses be handled before the dump. smallBlind 50 shows as
				// "50/100".
				string screen = served.game.run("wait 1", "dump");
				Assert.Contains("/PokerStakeButton(Clone)/chipAmount text=\"50/100\"", screen);
				Assert.Contains("/PokerStakeButton(Clone)/BuyInText text=\"1K - 20K\"", screen);
				Assert.Contains("/PokerStakeButton(Clone)/" + (chips >= 1000 ? "unlockedState" : "lockedState"), screen);

				screen = served.game.run("click PokerStakeButton(Clone)", "wait 1", "dump");
				Assert.Contains(result, screen);
				Assert.Equal(chips >= 1000 ? 1 : 0, served.frames("JoinTableRequest").Length);
				if (chips < 1000) {
					Assert.Contains("/NotEnoughChipsPopup(Clone)/minimumNeededLabel/text text=\"1,000\"", screen);
					Assert.Contains("/NotEnoughChipsPopup(Clone)/youHaveLabel/text text=\"500\"", screen);
				}
			}
		}

		/// <summary>
		/// Before any turn no action buttons show. On my turn a check sends "1/0" to receiver 55,
		/// and the other buttons switch off. Once the server echoes the move, the timer goes and no
		/// second action follows.
		/// </summary>
		[Fact]
		public void myTurnShowsItsButtonsAndSendsOneAction() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains(BAR + "infoBar/smallBlindValue text=\"50\"", screen);
				Assert.Contains(BAR + "infoBar/bigBlindValue text=\"100\"", screen);
				Assert.Contains(BAR + "infoBar/minBuyInValue text=\"1K\"", screen);
				Assert.Contains(BAR + "infoBar/maxBuyInValue text=\"20K\"", screen);
				// The label joins the table's receiverID with the player's own id.
				Assert.Contains(BAR + "tableIdTxt text=\"TableID = 55 / " + me + "\"", screen);
				Assert.Empty(shown(screen));

				notif(served, me);
				turn(served, "\"fold\":true,\"check\":true,\"raise\":true", 0, "100,1000,50");
				screen = served.game.run("wait 0.5", "dump");
				// The trailing newline matches the colorFill line itself, not longer paths below
				// it.
				Assert.Contains("PokerGameController/pokerSeat/seat0/turnTimer/colorFill\n", screen);
				Assert.Equal(new[] { "foldButton", "checkButton", "raiseButton" }, shown(screen));

				screen = served.game.run("click checkButton", "wait 0.5", "dump");
				Assert.Equal(new[] { "1/0" }, plays(served));
				Assert.Equal(55, JObject.Parse(served.frames("GamePlayMessage")[0].message)["receiverID"].Value<long>());
				Assert.Contains(BAR + "gamePlayButtons/foldButton button(off)", screen);
				Assert.Contains(BAR + "gamePlayButtons/raiseButton button(off)", screen);

				played(served, me, 1, 0);
				screen = served.game.run("wait 0.5", "dump");
				Assert.DoesNotContain("seat0/turnTimer/colorFill\n", screen);
				Assert.Single(plays(served));
			}
		}

		[Fact]
		public void eachFlagSetShowsItsButtonsAndEachActionSendsItsAmount() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				notif(served, me);
				string[][] cases = {
					new[] { "\"fold\":true,\"check\":true,\"raise\":true", "foldButton checkButton raiseButton" },
					new[] { "\"fold\":true,\"call\":true,\"raise\":true", "foldButton callButton raiseButton" },
					new[] { "\"fold\":true,\"check\":true,\"allIn\":true", "foldButton checkButton allInButton" },
					new[] { "\"fold\":true,\"check\":true,\"bet\":true", "foldButton checkButton betButton" },
					new[] { "\"fold\":true,\"call\":true,\"bet\":true", "foldButton callButton betButton" },
					new[] { "\"fold\":true,\"call\":true,\"allIn\":true", "foldButton callButton allInButton" },
					new[] { "\"fold\":true,\"allIn\":true", "foldButton allInButton" },
					new[] { "\"fold\":true,\"call\":true", "foldButton callButton" },
					new[] { "\"fold\":true,\"check\":true", "foldButton checkButton" },
				};
				foreach (string[] c in cases) {
					turn(served, c[0], 300);
					Assert.Equal(c[1], string.Join(" ", shown(served.game.run("wait 0.4", "dump"))));
				}
				// Check and call together without fold is not a known state. The error is logged
				// and the bar keeps the last case's fold and check buttons.
				turn(served, "\"check\":true,\"call\":true", 300);
				Assert.Equal("foldButton checkButton", string.Join(" ", shown(served.game.run("wait 0.4", "dump"))));
				Assert.Contains("Error ! Unknown state encountered", served.game.log);

				turn(served, "\"fold\":true,\"call\":true,\"raise\":true", 300);
				// Each click sends the amount its button shows: the turn's callValue for call,
				// allInValue for all-in, and 0 for fold.
				string screen = served.game.run("wait 0.4", "dump", "click callButton", "wait 0.3");
				Assert.Contains(BAR + "gamePlayButtons/callButton/callValue text=\"300\"", screen);
				turn(served, "\"fold\":true,\"check\":true,\"allIn\":true", 0);
				screen = served.game.run("wait 0.4", "dump", "click allInButton", "wait 0.3");
				Assert.Contains(BAR + "gamePlayButtons/allInButton/allInValue text=\"4,000\"", screen);
				turn(served, "\"fold\":true,\"check\":true", 0);
				served.game.run("wait 0.4", "click foldButton", "wait 0.3");
				Assert.Equal(new[] { "2/300", "5/4000", "0/0" }, plays(served));
			}
		}

		[Fact]
		public void raiseOpensTheSliderAndBetActiveSendsItsAmount() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				notif(served, me);
				turn(served, "\"fold\":true,\"call\":true,\"raise\":true", 100, "200,2000,100");
				string screen = served.game.run("wait 0.4", "click raiseButton", "wait 0.3", "dump");
				Assert.Contains(BAR + "raiseSlider/betAmount text=\"200\"", screen);
				Assert.Equal(new[] { "foldButton", "callButton", "betActiveButton" }, shown(screen));

				// Position 7 of the slider reads 800, both above the slider and on the button.
				screen = served.game.run("call Slider.set_value 7", "wait 0.1", "dump");
				Assert.Contains(BAR + "raiseSlider/betAmount text=\"800\"", screen);
				Assert.Contains(BAR + "gamePlayButtons/betActiveButton/betActiveAmountText text=\"800\"", screen);
				Assert.Empty(plays(served));

				screen = served.game.run("click betActiveButton", "wait 0.3", "dump");
				Assert.Equal(new[] { "4/800" }, plays(served));
				Assert.DoesNotContain(BAR + "raiseSlider", screen);

				// The same turn again leaves the bar as it was: the bet button, now with the slider closed.
				played(served, me, 4, 800);
				notif(served, me);
				turn(served, "\"fold\":true,\"call\":true,\"raise\":true", 100, "200,2000,100");
				// No new action is sent: plays still holds only "4/800".
				served.game.run("wait 0.5", "click betActiveButton", "wait 0.3");
				Assert.Single(plays(served));
			}
		}

		[Theory]
		[InlineData("200,2000,100", "19", "1,900")]
		[InlineData("200,2000,100", "20", "2,000")]
		[InlineData("100,5000,100", "3", "400")]
		[InlineData("100,5000,100", "49", "5,000")]
		public void theSliderSnapsToALegalBet(string bets, string position, string amount) {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				notif(served, me);
				turn(served, "\"fold\":true,\"check\":true,\"bet\":true", 0, bets);
				served.game.run("wait 0.4", "click betButton", "wait 0.2", "call Slider.set_value " + position, "wait 0.1", "click betActiveButton", "wait 0.3");
				Assert.Equal(new[] { "3/" + amount.Replace(",", "") }, plays(served));
			}
		}

		[Fact]
		public void aPreSelectionIsSentWhenMyTurnComes() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				notif(served, OTHER);
				turn(served, "\"fold\":true,\"call\":true", 200);
				string screen = served.game.run("wait 0.4", "dump");
				Assert.Equal(new[] { "checkFold", "checkCall", "callAny" }, shown(screen));
				Assert.Contains(BAR + "gamePlayButtons/checkCall/checkCallValue text=\"200\"", screen);
				Assert.Contains("seat1/turnTimer/colorFill\n", screen);

				served.game.run("click callAny", "wait 0.2");
				Assert.Empty(plays(served));
				played(served, OTHER, 4, 500);
				notif(served, me, 500);
				screen = served.game.run("wait 0.4", "dump");
				Assert.Equal(new[] { "2/500" }, plays(served));
				Assert.DoesNotContain("turnTimer/colorFill\n", screen);
			}
		}

		[Fact]
		public void eachPreSelectionMapsToItsActionAndAChangedBetDropsIt() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				// Each case is: the other player's flags, the pre-selection clicked, the bet in my
				// turn's notif, and the action expected. For example, checkOrFold checks at bet 0
				// but folds at 300, and checkCall with a call value of 200 calls "2/200" when the
				// bet is 200.
				string[][] cases = {
					new[] { "\"fold\":true,\"check\":true", "checkOrFold", "0", "1/0" },
					new[] { "\"fold\":true,\"check\":true", "checkOrFold", "300", "0/0" },
					new[] { "\"fold\":true,\"call\":true", "callAny", "0", "1/0" },
					new[] { "\"fold\":true,\"call\":true", "checkFold", "200", "0/0" },
					new[] { "\"fold\":true,\"call\":true", "checkCall", "200", "2/200" },
					new[] { "\"fold\":true,\"check\":true", "checkChkButton", "0", "1/0" },
				};
				foreach (string[] c in cases) {
					notif(served, OTHER);
					turn(served, c[0], 200);
					served.game.run("wait 0.4", "click " + c[1], "wait 0.2");
					notif(served, me, long.Parse(c[2]));
					served.game.run("wait 0.4");
					Assert.Equal(c[3], plays(served).Last());
				}
				// Every case sent exactly one action.
				Assert.Equal(cases.Length, plays(served).Length);

				notif(served, OTHER);
				turn(served, "\"fold\":true,\"check\":true", 0);
				served.game.run("wait 0.4", "click checkChkButton", "wait 0.2");
				// A bet of 100 drops the check pre-selection: nothing is sent and my own timer
				// runs instead.
				notif(served, me, 100);
				Assert.Contains("seat0/turnTimer/colorFill\n", served.game.run("wait 0.4", "dump"));
				notif(served, OTHER);
				turn(served, "\"fold\":true,\"call\":true", 200);
				served.game.run("wait 0.4", "click checkCall", "wait 0.2");
				// A bet of 400 differs from the call value of 200 the checkCall was chosen at, so
				// again nothing is sent.
				notif(served, me, 400);
				served.game.run("wait 0.4");
				Assert.Equal(cases.Length, plays(served).Length);
			}
		}

		[Fact]
		public void theTurnTimerFillsTurnsRedAndStops() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				notif(served, me, 0, 4000);
				served.game.run("wait 1.1");
				float fill = (float) seat(served, 0, "turnTimer.colorFill.transform.localScale.y");
				Assert.InRange(fill, 0.15f, 0.5f);
				Assert.Equal("blueGreen", seat(served, 0, "turnTimer.colorFillAnimator.lastTrigger"));
				served.game.run("wait 2.3");
				Assert.Equal("blueRed", seat(served, 0, "turnTimer.colorFillAnimator.lastTrigger"));

				played(served, me, 0, 0);
				Assert.DoesNotContain("seat0/turnTimer/colorFill\n", served.game.run("wait 0.3", "dump"));
				Assert.Equal("stopAnim", seat(served, 0, "turnTimer.colorFillAnimator.lastTrigger"));
				Assert.Equal(0f, (float) seat(served, 0, "turnTimer.colorFill.transform.localScale.y"));

				// Unanswered, a turn's timer stops by itself when full.
				notif(served, OTHER, 0, 1000);
				// A 1000 timeout: the timer is still shown at 0.5 and gone after 1.5 in total.
				Assert.Contains("seat1/turnTimer/colorFill\n", served.game.run("wait 0.5", "dump"));
				Assert.DoesNotContain("seat1/turnTimer/colorFill\n", served.game.run("wait 1", "dump"));
			}
		}

		[Fact]
		public void theBoardIsDealtAndTheShowdownGivesThePotToTheWinner() {
			long me;
			using (ServedGame served = atTheTable(out me)) {
				const string BOARD = "PokerGameController/tableCards/";
				send(served, "BOARD_CARDS", "{\"cards\":[\"2h\",\"7d\",\"13s\"]}");
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains(BOARD + "card2/cardFace fill=1 sprite=13s", screen);
				Assert.DoesNotContain(BOARD + "card3", screen);
				send(served, "BOARD_CARDS", "{\"cards\":[\"2h\",\"7d\",\"13s\",\"4c\",\"9h\"]}");
				screen = served.game.run("wait 0.5", "dump");
				Assert.Contains(BOARD + "card0/cardFace fill=1 sprite=2h", screen);
				Assert.Contains(BOARD + "card4/cardFace fill=1 sprite=9h", screen);

				send(served, "SHOW_DOWN", "{\"winnerID\":" + OTHER + ",\"winAmount\":1200,\"winningCards\":[\"7d\",\"13s\",\"9h\",\"5s\",\"5d\"]}");
				screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("PokerGameController/potContainer/chipAmount text=\"1,200\"", screen);
				// Board 2h 7d 13s 4c 9h against the winning 7d 13s 9h 5s 5d leaves 2h (card0) and
				// 4c (card3) outside the hand.
				Assert.Equal(new[] { "0", "3" }, Regex.Matches(screen, "card(\\d)/dimImage").Select(m => m.Groups[1].Value).ToArray());

				screen = served.game.run("wait 3", "dump");
				Assert.DoesNotContain("potContainer", screen);
				Assert.DoesNotContain("dimImage", screen);
				// Every table card is back at an x scale of 0.705, compared to 3 decimal places.
				Assert.All(((IList) served.game.get("PokerGameController.Instance.tableCards.TableCards")).Cast<object>(),
					card => Assert.Equal(0.705f, (float) member(card, "transform.localScale.x"), 3));
				Assert.Contains("seat1/chipContainer/chipAmount text=\"1,200\"", screen);
				Assert.Contains("tableAnnouncement/announcementsView/announceMsg text=\"Player 2002 wins 1,200\"", screen);
				Assert.DoesNotContain("announcementsView", served.game.run("wait 3", "dump"));

				// A new game's setup clears the board and the seats' chip containers.
				send(served, "GAME_SETUP", "{\"gameId\":8,\"players\":[" + me + "," + OTHER + "]}");
				screen = served.game.run("wait 0.5", "dump");
				Assert.DoesNotMatch(BOARD + "card\\d", screen);
				Assert.DoesNotContain("chipContainer", screen);

				// A winning hand with none of the board's cards gives the pot all the same.
				send(served, "BOARD_CARDS", "{\"cards\":[\"2h\",\"7d\",\"13s\"]}");
				send(served, "SHOW_DOWN", "{\"winnerID\":" + me + ",\"winAmount\":800,\"winningCards\":[\"5s\",\"5d\"]}");
				Assert.Contains("announceMsg text=\"Player " + me + " wins 800\"", served.game.run("wait 1", "dump"));
			}
		}
	}
}

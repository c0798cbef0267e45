using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServerStub;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	public class TeenpattiTests {
		/// <summary>
		/// Dump paths for the table and for the player's own chair, chair 2.
		/// </summary>
		private const string TABLE = "TeenpattiGameController/";
		private const string ME = TABLE + "teenpattiPlayerViews/chair2/";

		// The login finds the player still at teen patti table 55: scene 5 opens, and the server seats the
		// player at seat 3 (chair 2) with Asha at seat 0 (chair 4) and Ravi at seat 4 (chair 3), no limits.
		private static ServedGame atTheTable(out long me) {
			// The sign-in uses gid 1 and opens scene 5. The account details give 5000 chips and 7
			// force tokens; the force side show test later shows those 7 tokens.
			ServedGame served = new ServedGame();
			served.signInAtTable(1, 5);
			// The player id is read from the running game, so the table info and the echoed plays
			// can name this player.
			me = (long) served.game.get("CommonLibrary.UserData.Instance.playerID");
			send(served, "CMD_ACCOUNT_DETAILS_RES", "{'chipsStck':5000,'forceToken':7}");
			send(served, "CMD_TP_TABLE_INFO", "{'receiverID':55,'tableID':55,'chaalLimit':0,'potLimit':0,'players':[{'seat':3,'playerID':" + me
				+ ",'name':'qa.tester','chips':5000},{'seat':0,'playerID':501,'name':'Asha','chips':12000},{'seat':4,'playerID':502,'name':'Ravi','chips':800}]}");
			return served;
		}

		private static void send(ServedGame served, string id, string json) {
			// Single quotes let the JSON be written inside C# strings without escapes. All of them
			// are turned into double quotes before sending, so no value may contain one.
			served.server.send(served.id("MessageServices." + id), json.Replace('\'', '"'));
		}

		private static void deal(ServedGame served) {
			// The setup makes player 501 the dealer and 7C the joker. The 4 s wait covers the
			// dealing, which the first test shows is done by 0.3 + 3.7 s.
			send(served, "CMD_TP_GAME_SETUP", "{'gameId':9001,'dealerID':501,'jokers':['7C']}");
			served.game.run("wait 4");
		}

		private static JObject[] sent(ServedGame served, string name) {
			return served.frames(name).Select(f => JObject.Parse(f.message)).ToArray();
		}

		/// <summary>
		/// The wait is written with the invariant culture, so 0.5 is never sent as 0,5.
		/// </summary>
		private static string screen(ServedGame served, double wait) {
			return served.game.run("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture), "dump");
		}

		private static dynamic chair(ServedGame served, int chair) {
			// Returns the view at that chair index as dynamic, so tests can read members such as
			// sizeDelta, localPosition and color without naming their types.
			return ((Array) served.game.get("TeenpattiGameController.Instance.teenpattiPlayerViews.playerviews")).GetValue(chair);
		}

		[Fact]
		public void theTableSeatsDealsOpensAndPacks() {
			using (ServedGame served = atTheTable(out long me)) {
				string seated = screen(served, 0.5);
				Assert.Contains(ME + "nameText text=\"qa.tester\"", seated);
				Assert.Contains(TABLE + "teenpattiPlayerViews/chair3/nameText text=\"Ravi\"", seated);
				Assert.Contains(TABLE + "teenpattiPlayerViews/chair4/nameText text=\"Asha\"", seated);
				Assert.DoesNotContain("chair0", seated);
				// The player's own cards are 85 wide, while other chairs scale theirs by 0.72,
				// giving 61.2.
				Assert.Equal(85f, (float) chair(served, 2).handCards.cardFront[0].rectTransform.sizeDelta.x);
				Assert.Equal(85f * 0.72f, (float) chair(served, 3).handCards.cardFront[0].rectTransform.sizeDelta.x, 3);

				send(served, "CMD_TP_GAME_SETUP", "{'gameId':9001,'dealerID':501,'jokers':['7C']}");
				string dealing = screen(served, 0.3);
				// The dealer icon sits at chair 4, the chair of seat 0, whose player 501 is named
				// as dealer.
				Assert.Contains(TABLE + "teenpattiPlayerViews/chair4/dealerIcon", dealing);
				string dealt = screen(served, 3.7);
				foreach (int c in new[] { 2, 3, 4 }) {
					// Each of the three occupied chairs gets three face-down thrown cards and the
					// Blind status.
					Assert.Equal(3, dealt.Split('\n').Count(l => l.EndsWith(TABLE + "cardDealing/layer" + c + "/throwcard fill=1 sprite=cardBack")));
					Assert.Contains(TABLE + "teenpattiPlayerViews/chair" + c + "/statusText text=\"Blind\"", dealt);
				}
				Assert.Contains(ME + "seeButton button", dealt);
				Assert.Contains(ME + "handCards/card0/back fill=1 sprite=cardBack", dealt);

				served.game.run("click seeButton", "wait 0.3");
				// The see tap sends action 7. The cards open only when the server's echo carries
				// them.
				Assert.Equal(7, (int) sent(served, "GamePlayMessage").Single()["actionType"]);
				send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':7,'cards':['7H','2S','9D']}");
				string opened = screen(served, 0.6);
				Assert.Contains(ME + "statusText text=\"Seen\"", opened);
				// 7H is first shown as a red 7 with the joker icon. 1.5 s later it becomes the 9
				// of spades, as in the jokersTakeTheBestFaces case 7H 2S 9D, and the see button is
				// gone.
				Assert.Contains(ME + "handCards/card0/number fill=1 sprite=red_7", opened);
				Assert.Contains(ME + "handCards/card0/jokerIcon fill=1 sprite=joker", opened);
				Assert.Contains(ME + "handCards/card1/number fill=1 sprite=black_2", opened);
				Assert.Contains(ME + "handCards/card2/number fill=1 sprite=red_9", opened);
				string revealed = screen(served, 1.5);
				Assert.Contains(ME + "handCards/card0/number fill=1 sprite=black_9", revealed);
				Assert.Contains(ME + "handCards/card0/suit fill=1 sprite=spade", revealed);
				Assert.DoesNotContain("seeButton", revealed);

				float before = (float) chair(served, 3).handCards.cardFront[2].transform.localPosition.x;
				send(served, "CMD_TP_GAME_PLAY", "{'playerID':502,'actionType':1}");
				Assert.Contains(TABLE + "teenpattiPlayerViews/chair3/statusText text=\"Packed\"", screen(served, 1));
				dynamic packed = chair(served, 3).handCards.cardFront[2];
				// Packing chair 3 slides its third card 20 to the left and halves its red channel
				// to 0.5.
				Assert.Equal(before - 20, (float) packed.transform.localPosition.x, 3);
				Assert.Equal(0.5f, (float) packed.color.r, 2);
			}
		}

		[Fact]
		public void onMyTurnATapSendsItsActionOffItATapTicks() {
			using (ServedGame served = atTheTable(out long me)) {
				deal(served);
				send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[100,200],'show':false,'sideShow':true}");
				string turn = screen(served, 0.3);
				// The blind button shows the first bet amount, 100. Show is off because the turn
				// disallows it, sideshow is offered, and no checkboxes appear on the player's own
				// turn.
				Assert.Contains(TABLE + "bottomBar/blindButton/Text text=\"Blind\\n100\"", turn);
				Assert.Contains(TABLE + "bottomBar/showButton button(off)", turn);
				Assert.Contains(TABLE + "bottomBar/sideShowButton/Text text=\"Sideshow\"", turn);
				Assert.DoesNotContain("/checkBox", turn);

				string waiting = served.game.run("click blindButton", "wait 0.3", "click blindButton", "click packButton", "dump");
				// The second tap finds blind no longer interactable, and the pack tap sends
				// nothing. Exactly one blind of 100 to table 55 goes out.
				Assert.Contains("blindButton is not interactable", waiting);
				JObject blind = sent(served, "GamePlayMessage").Single();
				Assert.Equal(2, (int) blind["actionType"]);
				Assert.Equal(100, (long) blind["betAmount"]);
				Assert.Equal(55, (long) blind["receiverID"]);

				send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':2,'betAmount':100}");
				// Once the blind is echoed, the turn is over. A pack tap then only ticks its
				// checkbox, a second tap unticks it, and still only one message has been sent.
				string offTurn = served.game.run("wait 0.3", "click packButton", "wait 0.2", "dump");
				Assert.Contains(TABLE + "bottomBar/packButton/checkBox/checkBoxTick", offTurn);
				Assert.True((bool) served.game.get("TeenpattiGameController.Instance.bottomBar.packButton.isCheckBoxSelected"));
				served.game.run("click packButton", "wait 0.2");
				Assert.False((bool) served.game.get("TeenpattiGameController.Instance.bottomBar.packButton.isCheckBoxSelected"));
				Assert.Single(sent(served, "GamePlayMessage"));

				// seen, the blind is a chaal; show and sideshow send their own actions, a pack none but its own
				served.game.run("click seeButton", "wait 0.2");
				send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':7,'cards':['AS','KS','QS']}");
				// Each round receives a turn with bets 200 and 400, taps one button, and echoes
				// the last action sent to close the turn. Since the player has seen, the blind
				// button reads Chaal with 200.
				foreach (string button in new[] { "blindButton", "showButton", "sideShowButton", "packButton" }) {
					send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[200,400],'show':true,'sideShow':true}");
					string onTurn = served.game.run("wait 0.3", "dump", "click " + button, "wait 0.2");
					Assert.Contains(TABLE + "bottomBar/blindButton/Text text=\"Chaal\\n200\"", onTurn);
					send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':" + sent(served, "GamePlayMessage").Last()["actionType"] + "}");
					served.game.run("wait 0.3");
				}
				// The order is: blind 2 with 100, see 7 with 0, then chaal 3, show 4 and sideshow
				// 5 with 200 each, and pack 1 with 0. After the pack the bottom bar is gone.
				Assert.Equal(new[] { "2:100", "7:0", "3:200", "4:200", "5:200", "1:0" }, sent(served, "GamePlayMessage").Select(m => m["actionType"] + ":" + m["betAmount"]));
				Assert.DoesNotContain(TABLE + "bottomBar", served.game.run("dump"));
			}
		}

		private static bool ticked(ServedGame served, string button) {
			// Reads whether a bottom bar button has its checkbox ticked.
			return (bool) served.game.get("TeenpattiGameController.Instance.bottomBar." + button + ".isCheckBoxSelected");
		}

		// Off my turn one box at a time is ticked; my turn takes the ticked action at once, unless the turn does not allow it.
		[Fact]
		public void theActionTickedOffTurnIsTakenWhenMyTurnComes() {
			using (ServedGame served = atTheTable(out long me)) {
				deal(served);
				// Ticking blind after pack unticks pack, and neither tick sends anything off turn.
				served.game.run("click packButton", "wait 0.2", "click blindButton", "wait 0.2");
				Assert.False(ticked(served, "packButton"));
				Assert.True(ticked(served, "blindButton"));
				Assert.Empty(sent(served, "GamePlayMessage"));

				send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[100,200],'show':true,'sideShow':true}");
				served.game.run("wait 0.3");
				// When the turn comes, the ticked blind is sent at once with the first bet amount,
				// and its tick is cleared.
				Assert.Equal(new[] { "2:100" }, sent(served, "GamePlayMessage").Select(m => m["actionType"] + ":" + m["betAmount"]));
				Assert.False(ticked(served, "blindButton"));

				send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':2,'betAmount':100}");
				served.game.run("wait 0.3", "click showButton", "wait 0.2");
				Assert.True(ticked(served, "showButton"));
				// Show is ticked, but the next turn disallows show. Nothing is sent and the tick
				// is cleared.
				send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[100,200],'show':false,'sideShow':true}");
				served.game.run("wait 0.3");
				Assert.Single(sent(served, "GamePlayMessage"));
				Assert.False(ticked(served, "showButton"));
			}
		}

		[Fact]
		public void theNoLimitBonusButtonClaimsAndShowsTheBonusOrTheGamesLeft() {
			using (ServedGame served = atTheTable(out long me)) {
				send(served, "CMD_CLAIM_BONUS_NO_LIMIT_RES", "{'nolimitBonusEnabled':true,'gcount':3,'bonusEnable':false,'showpopup':false}");
				string button = screen(served, 0.3);
				// The button is shown on this table with no limits, and its text is gcount, 3.
				Assert.Contains(TABLE + "noLimitBonusBtn/button fill=1 button", button);
				Assert.Contains(TABLE + "noLimitBonusBtn/button/text text=\"3\"", button);

				served.game.run("click button", "wait 0.3");
				JObject claim = sent(served, "ClaimNoLimitBonus").Single();
				// The claim names gid 1 from the sign-in, table 55 and the player.
				Assert.Equal(1, (int) claim["gid"]);
				Assert.Equal(55, (long) claim["receiverID"]);
				Assert.Equal(me, (long) claim["playerID"]);

				send(served, "CMD_CLAIM_BONUS_NO_LIMIT_RES", "{'nolimitBonusEnabled':true,'gcount':3,'showpopup':true,'chips':0}");
				// With showpopup set and 0 chips, only the count popup shows the games left.
				// Below, bonusEnable with 500 chips shows the bonus window with the chips and the
				// new count of 5 instead.
				Assert.Contains("/NolimitCountPopup(Clone)/text text=\"Next bonus available after 3 games\"", screen(served, 0.5));
				Assert.DoesNotContain("NolimitCountPopup", served.game.run("click okButton", "wait 0.5", "dump"));

				send(served, "CMD_CLAIM_BONUS_NO_LIMIT_RES", "{'nolimitBonusEnabled':true,'gcount':5,'bonusEnable':true,'showpopup':true,'chips':500}");
				string bonus = screen(served, 0.5);
				Assert.Contains("/BonusWindow(Clone)/headerText text=\"No Limit Bonus\"", bonus);
				Assert.Contains("/BonusWindow(Clone)/messageText text=\"Next bonus is available after 5 games\"", bonus);
				Assert.Contains("/BonusWindow(Clone)/chipsText text=\"500\"", bonus);
				Assert.DoesNotContain("NolimitCountPopup", bonus);
				Assert.DoesNotContain("BonusWindow", served.game.run("click collectButton", "wait 0.5", "dump"));

				// a table with both limits has no such bonus: no button, no popup
				send(served, "CMD_TP_TABLE_INFO", "{'receiverID':55,'tableID':55,'chaalLimit':100,'potLimit':10000,'players':[]}");
				// This frame follows a table info with chaalLimit 100 and potLimit 10000.
				send(served, "CMD_CLAIM_BONUS_NO_LIMIT_RES", "{'nolimitBonusEnabled':true,'gcount':2,'showpopup':true,'chips':0}");
				string limited = screen(served, 0.5);
				Assert.DoesNotContain("noLimitBonusBtn/button", limited);
				Assert.DoesNotContain("NolimitCountPopup", limited);
			}
		}

		[Fact]
		public void aForceSideShowIsConfirmedSentAndHammered() {
			using (ServedGame served = atTheTable(out long me)) {
				// A force side show needs 2 tokens, is allowed once a day, and asks for
				// confirmation once.
				send(served, "CMD_FORCE_TOKEN_DETAILS", "{'requiredTokens':2,'maxForceShowsADay':1,'confirmPopupAttempts':1}");
				deal(served);
				send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[100,200],'sideShow':true}");
				string turn = screen(served, 0.3);
				// At the turn, the 7 tokens from the account details and the 2 required are shown.
				Assert.Contains(TABLE + "forceTokensDisplay/totalFCountDisplay/totalFCountLabel text=\"7\"", turn);
				Assert.Contains(TABLE + "forceTokensDisplay/forceSideShowBut/requiredForceTokensVal text=\"2\"", turn);

				string confirm = served.game.run("click forceSideShowBut", "wait 0.5", "dump");
				// Tapping the force button opens a confirmation for 2 tokens and hides the button.
				Assert.Contains("/ForceCardUseConfirmPopup(Clone)/count text=\"2\"", confirm);
				Assert.DoesNotContain("forceSideShowBut", confirm);
				served.game.run("click yesButton", "wait 0.5");
				JObject force = sent(served, "GamePlayMessage").Single();
				// Confirming sends action 6 with the first bet amount, 100.
				Assert.Equal(6, (int) force["actionType"]);
				Assert.Equal(100, (long) force["betAmount"]);

				send(served, "CMD_TP_GAME_PLAY", "{'playerID':" + me + ",'actionType':6,'targetID':502}");
				Assert.Contains(TABLE + "sideShowScript/requestText text=\"Force Sideshow\"", screen(served, 0.5));
				// After the echo naming target 502, the request reads Force Sideshow. 5.5 s later
				// the hammer is up at x -480, without glow, and tapping it opens ForceShowPopup.
				string hammered = screen(served, 5.5);
				Assert.Contains(TABLE + "hammer/hammerImage fill=1 button", hammered);
				Assert.DoesNotContain("Glow", hammered);
				dynamic hammer = served.game.get("TeenpattiGameController.Instance.hammer");
				Assert.Equal(-480f, (float) hammer.transform.position.x, 1);
				Assert.Contains("/ForceShowPopup(Clone)", served.game.run("click hammerImage", "wait 0.5", "dump"));

				// the confirmation was asked once: the next force side show goes straight on, past the day's one
				send(served, "CMD_TP_GAME_PLAY_TURN", "{'betAmounts':[100,200],'sideShow':true}");
				string refused = served.game.run("wait 0.3", "click forceSideShowBut", "wait 0.3", "dump");
				Assert.Contains(TABLE + "forceTokensDisplay/toastText text=\"Cannot use more than 1 times today.\"", refused);
				Assert.DoesNotContain("ForceCardUseConfirmPopup", refused);
				// The refusal sends nothing, so the first force side show is still the only
				// message.
				Assert.Single(sent(served, "GamePlayMessage"));
			}
		}

		[Fact]
		public void theTestSceneOpensAloneGoesBlindThenWinsWithOpenCards() {
			// Scene 12 starts directly and needs no server. After 1 s there is no BaseController
			// and no status; by 3 s all five chairs are Blind with closed cards; by 5.5 s all five
			// are Winner with A, K and a diamond open, and the jackpot split is shown.
			using (PlayerSession game = new PlayerSession(12)) {
				string start = game.run("wait 1", "dump");
				Assert.StartsWith("scene 12\n", start);
				Assert.DoesNotContain("BaseController", start);
				Assert.DoesNotContain("statusText text", start);
				string blind = game.run("wait 2", "dump");
				Assert.Equal(5, Regex.Matches(blind, @"GamePlayScene/chair\d/statusText text=""Blind""").Count);
				Assert.DoesNotContain("/number", blind);
				string won = game.run("wait 2.5", "dump");
				Assert.Equal(5, Regex.Matches(won, @"GamePlayScene/chair\d/statusText text=""Winner""").Count);
				foreach (string card in new[] { "card0/number fill=1 sprite=red_A", "card1/number fill=1 sprite=black_K", "card2/suit fill=1 sprite=diamond" })
					Assert.Equal(5, Regex.Matches(won, @"GamePlayScene/chair\d/handCards/" + card).Count);
				Assert.Contains("GamePlayScene/jackpotScript/splitText text=\"Jackpot split: 8,989\"", won);
			}
		}

		// A joker (any card of a joker's rank) stands in for the card that makes the best hand.
		[Theory]
		[InlineData("7H 2S 9D", "7C", "9S 2S 9D")]
		[InlineData("7H 7S 9D", "7C", "9S 9H 9D")]
		[InlineData("7H 8S 9S", "7C", "10S 8S 9S")]
		[InlineData("AH 2H 7C", "7D", "AH 2H 3H")]
		[InlineData("7H 7D 7S", "7C", "AS AH AD")]
		[InlineData("AS KD 4C", "7C", "AS KD 4C")]
		public void jokersTakeTheBestFaces(string hand, string jokers, string faces) {
			// For example, with 7C as joker, 7H 8S 9S turns 7H into 10S for a same-suit run, and
			// 7H 7S 9D turns both sevens into nines for a trio. With 7D as joker, AH 2H 7C gets
			// 3H, and a hand without a seven, AS KD 4C, is left as it is.
			Assert.Equal(faces.Split(' '), new Variation().getJokerCardsArray(hand.Split(' ').ToList(), jokers.Split(' ').ToList()));
		}
	}
}

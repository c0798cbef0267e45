using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests {
	public class StoreTests {
		/// <summary>
		/// Defines two products, which the store lists as item11 and item12 with their chips and
		/// price.
		/// </summary>
		private const string SHOP = "{\"shopItems\":[{\"prodId\":11,\"chips\":100000,\"price\":50},{\"prodId\":12,\"chips\":500000,\"price\":200}]}";

		/// <summary>
		/// Sends a frame and returns the dump taken 1 s later, so the game has had time to handle
		/// it.
		/// </summary>
		private static string afterFrame(ServedGame served, string constant, string json) {
			served.server.send(served.id(constant), json);
			return served.game.run("wait 1", "dump");
		}

		[Fact]
		public void buyingFromTheStoreIsRefusedUnpaidAndCanBeTriedAgain() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				// The shop list is sent before the popup is opened, so the popup can fill its
				// items from it.
				served.server.send(served.id("MessageServices.CMD_PAYMENT_SHOPLIST_RES"), SHOP);
				served.game.run("wait 0.5");
				served.game.call("ParentController.Instance", "showStorePopup", false, true);
				string screen = served.game.run("wait 0.5", "dump");
				// 100000 chips are shown as 1,00,000, grouped in lakhs, and a price of 50 as
				// Rs.50.
				Assert.Contains("/StorePopup(Clone)/itemList/item11 text=\"1,00,000 chips  Rs.50\"", screen);
				Assert.Contains("/StorePopup(Clone)/itemList/item12/buy12 button", screen);

				served.game.run("click buy12", "wait 0.5");
				// Tapping buy12 sends exactly one init request, for product 12. The init reply
				// then starts the purchase, which fails as unpaid because testPays is not set
				// here.
				Assert.Equal(12, (int) JObject.Parse(served.frames("PaymentInitRequest").Single().message)["prodId"]);
				screen = afterFrame(served, "MessageServices.CMD_PAYMENT_INIT_RES", "{\"prodId\":12}");
				Assert.Contains("/PaymentFailurePopupScript(Clone)", screen);
				Assert.Contains("Purchasing: purchase of 12 failed: unpaid", served.game.log);

				screen = served.game.run("click tryAgainBut", "wait 0.5", "dump");
				// Splitting on the failure line and subtracting one counts its occurrences: try
				// again repeated the purchase, it failed a second time, the failure popup stays,
				// and no complete request is ever sent.
				Assert.Equal(2, served.game.log.Split("purchase of 12 failed: unpaid").Length - 1);
				Assert.Contains("/PaymentFailurePopupScript(Clone)", screen);
				Assert.Empty(served.frames("PaymentCompleteRequest"));
			}
		}

		[Fact]
		public void aPaidPurchaseIsCreditedByTheServer() {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.game.run("call PaymentUtils.sendPaymentInitRequest 12 true");
				// testPays is set before the init reply, so the purchase it starts goes through.
				// The game then sends a complete request whose order id starts with TEST.
				served.game.type("UnityEngine.Purchasing.UnityPurchasing").GetField("testPays").SetValue(null, true);
				afterFrame(served, "MessageServices.CMD_PAYMENT_INIT_RES", "{\"prodId\":12}");
				JObject complete = JObject.Parse(served.frames("PaymentCompleteRequest").Single().message);
				Assert.Equal(12, (int) complete["prodId"]);
				Assert.StartsWith("TEST.", (string) complete["orderId"]);

				// 500000 chips show as 5,00,000, and with 0 offer chips neither the offer group
				// nor the plus sign is drawn. Below, 20000000 shows as 20M, and the 1,500 offer
				// chips bring the plus back.
				string screen = afterFrame(served, "MessageServices.CMD_PAYMENT_COMPLETE_RES", "{\"chips\":500000,\"offerChips\":0}");
				Assert.Contains("/PaymentSuccessPopupScript(Clone)/chipValueTxt text=\"5,00,000\"", screen);
				Assert.DoesNotContain("offerChipsGroup", screen);
				Assert.DoesNotContain("plusSymbol", screen);
				screen = served.game.run("click okBut", "wait 0.3", "dump");
				Assert.DoesNotContain("PaymentSuccessPopupScript", screen);

				screen = afterFrame(served, "MessageServices.CMD_PAYMENT_COMPLETE_RES", "{\"chips\":20000000,\"offerChips\":1500}");
				Assert.Contains("/PaymentSuccessPopupScript(Clone)/chipValueTxt text=\"20M\"", screen);
				Assert.Contains("/PaymentSuccessPopupScript(Clone)/offerChipsTxt text=\"1,500\"", screen);
				Assert.Contains("/PaymentSuccessPopupScript(Clone)/plusSymbol", screen);
			}
		}

		/// <summary>
		/// The account details frame sets 100 chips. A minimum of 5000 shows the amount needed and
		/// hides notEnoughText, while 50 shows notEnoughText and hides parentObj.
		/// </summary>
		[Theory]
		[InlineData(5000, "/minimumNeededLabel/text text=\"5,000\"", "notEnoughText")]
		[InlineData(50, "/notEnoughText", "parentObj")]
		public void notEnoughChipsShowsWhatIsMissing(int minBuyIn, string shown, string hidden) {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				served.server.send(served.id("MessageServices.CMD_ACCOUNT_DETAILS_RES"), "{\"chipsStck\":100}");
				served.game.run("wait 0.5");
				object instantiator = served.game.get("PrefabInstantiator.Instance");
				// The popup is built through reflection: getLoadedPrefab is made generic for the
				// game's NotEnoughChipsPopup type and placed on layer3. It is then given the
				// minimum and shown with 0f.
				object popup = instantiator.GetType().GetMethod("getLoadedPrefab").MakeGenericMethod(served.game.type("NotEnoughChipsPopup"))
					.Invoke(instantiator, new object[] { served.game.get("PopupLayer.Instance.layer3"), false });
				popup.GetType().GetMethod("setData").Invoke(popup, new object[] { minBuyIn });
				popup.GetType().GetMethod("showPopup").Invoke(popup, new object[] { 0f });
				string screen = served.game.run("wait 0.5", "dump");
				Assert.Contains("/NotEnoughChipsPopup(Clone)" + shown, screen);
				Assert.DoesNotContain("/NotEnoughChipsPopup(Clone)/" + hidden, screen);

				// The store button replaces this popup with the store.
				screen = served.game.run("click storeButton", "wait 0.5", "dump");
				Assert.Contains("/StorePopup(Clone)", screen);
				Assert.DoesNotContain("NotEnoughChipsPopup", screen);
			}
		}

		/// <summary>
		/// Without a lobby, the deal is met in scene 3 and priced Rs.150, its price. After moving
		/// to the RUMMY lobby (scene 6), the same deal is priced Rs.99, its offerPrice.
		/// </summary>
		[Theory]
		[InlineData(null, 3, "Rs.150")]
		[InlineData("RUMMY", 6, "Rs.99")]
		public void aContextualDealMinimisesToItsButtonAndSells(string lobby, int scene, string price) {
			using (ServedGame served = new ServedGame()) {
				served.signInAsGuest();
				if (lobby != null) {
					served.game.run("click " + lobby);
					Assert.True(served.waitForScene(scene, 5));
				}
				string deal = "{\"header\":\"h\",\"message\":\"m\",\"badgeMessage\":\"20%\",\"chips\":100000,\"offerPrice\":99,\"price\":150,\"autoCloser\":2000,\"prodId\":21,\"dealId\":5}";
				string screen = afterFrame(served, "MessageServices.CMD_CONTEXT_DEAL_CONFIG_RES", deal);
				// A badgeMessage of 20% is shown as +20%. The 100000 chips are grouped in threes
				// as 100,000, unlike the lakh grouping of the store.
				Assert.Contains("/ContextualDealScript(Clone)/popup/percenttext text=\"+20%\"", screen);
				Assert.Contains("/ContextualDealScript(Clone)/popup/totalchipstext text=\"100,000\"", screen);
				Assert.Contains("/ContextualDealScript(Clone)/popup/amounttext text=\"" + price + "\"", screen);

				// 2.5 s after the deal frame, past its autoCloser of 2000, the popup has shrunk to
				// dealBtn. A DealMinimized event for deal 5 is tracked with Timeout; reopening and
				// closing it tracks CloseButton instead.
				screen = served.game.run("wait 1.5", "dump");
				Assert.DoesNotContain("/popup/", screen);
				Assert.Contains("/ContextualDealScript(Clone)/dealBtn", screen);
				Assert.True(TestSupport.waitFor(() => served.tracked.Any(t => t.Contains("&st3=Timeout&n=DealMinimized&v=5"))));
				served.game.run("click dealBtn", "wait 0.5", "click closeButton", "wait 0.5");
				Assert.True(TestSupport.waitFor(() => served.tracked.Any(t => t.Contains("&st3=CloseButton&n=DealMinimized&v=5"))));
				screen = served.game.run("click dealBtn", "wait 0.5", "dump");
				Assert.Contains("/ContextualDealScript(Clone)/popup/amounttext", screen);
				served.game.run("click buyButton", "wait 0.5");
				// Buying from the reopened deal sends one init request for the deal's product, 21.
				Assert.Equal(21, (int) JObject.Parse(served.frames("PaymentInitRequest").Single().message)["prodId"]);

				// A deal list reply brings the store toast. The target deal reply with
				// dealExpiryTime 600000 brings the countdown toast, where either 9 or 10 minutes
				// is accepted.
				afterFrame(served, "MessageServices.CMD_CONTEXT_DEAL_LIST_RES", "{}");
				afterFrame(served, "MessageServices.CMD_TARGET_CONTEXT_DEAL_CONFIG_RES", "{\"dealExpiryTime\":600000}");
				Assert.Contains("Toast : New deals are waiting for you in the store.", served.game.log);
				Assert.Matches("Toast : Your special deal ends in (9|10) minutes.", served.game.log);
			}
		}
	}
}

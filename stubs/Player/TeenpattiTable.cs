// The teen patti table scene (5) and its test scene GamePlayScene as the player builds them: the seats
// with their hands, the deal's layers, the bottom bar, the force tokens, the hammer and the no-limit
// bonus button, buttons wired as in the scene and the parts that start hidden; and the buttons of the
// teen patti popups.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PlayerStub {
	public partial class Player {
		// Where each chair sits: 2, the local player's, at the bottom; 0 and 1 on the right, 3 and 4 on the left.
		private static readonly Vector3[] teenpattiChairs = { new Vector3(420, 150), new Vector3(420, -120), new Vector3(-60, -230), new Vector3(-420, -120), new Vector3(-420, 150) };

		private static void furnishTeenpattiTable(GameObject root) {
			TeenpattiGameController table = root.GetComponent<TeenpattiGameController>();
			table.teenpattiPlayerViews.playerviews = teenpattiSeats(table.teenpattiPlayerViews.transform);
			foreach (PlayerView seat in table.teenpattiPlayerViews.playerviews)
				seat.gameObject.SetActive(false);
			teenpattiDealing(table.cardDealing);

			BottomBarGamePlayButtons bar = table.bottomBar;
			string[] labels = { "Pack", "Blind", "Show", "Sideshow" };
			GamePlayButtonScript[] buttons = { bar.packButton, bar.blindButton, bar.showButton, bar.sideShowButton };
			for (int i = 0; i < buttons.Length; i++) {
				buttons[i].gameObject.AddComponent<Button>();
				buttons[i].labelTxt.gameObject.name = "Text";
				buttons[i].labelTxt.text = labels[i];
				buttons[i].checkBoxTick.transform.SetParent(buttons[i].transform.Find("checkBox"), false);
			}
			bar.gameObject.SetActive(false);

			ForceTokensDisplay tokens = table.forceTokensDisplay;
			UnityEngine.Object.Destroy(tokens.gamePlayBottomBar);
			tokens.gamePlayBottomBar = bar.gameObject;
			Transform forceButton = tokens.transform.Find("forceSideShowBut"), countDisplay = tokens.transform.Find("totalFCountDisplay");
			tokens.requiredForceTokensVal.transform.SetParent(forceButton, false);
			tokens.totalFCountLabel.transform.SetParent(countDisplay, false);
			forceButton.gameObject.AddComponent<Button>().onClick.AddListener(tokens.codeForForceSideShow);
			countDisplay.gameObject.AddComponent<Button>().onClick.AddListener(tokens.onTotalFCountDisplayClick);
			ToastMessageScript toast = tokens.gameObject.AddComponent<ToastMessageScript>();
			toast.toastText = new GameObject("toastText", typeof(Text)).GetComponent<Text>();
			toast.toastText.transform.SetParent(tokens.transform, false);
			toast.toastText.gameObject.SetActive(false);

			Hammer hammer = table.hammer;
			hammer.hammerImage.gameObject.AddComponent<Button>().onClick.AddListener(hammer.onHammerClick);
			hammer.removeHammer();

			NoLimitBonusBtn bonus = table.noLimitBonusBtn;
			bonus.glow.transform.SetParent(bonus.button.transform, false);
			bonus.text.transform.SetParent(bonus.button.transform, false);
			bonus.button.onClick.AddListener(bonus.onButtonClick);
			bonus.button.gameObject.SetActive(false);

			teenpattiSideShow(table.sideShowScript);
			teenpattiSprites();
			teenpattiPopups();
			tableMenus(root);
		}

		// What every table has: the EventSystem a tap selects through, the chat button and its popup
		// (the message list, the text field and its send button), and the back menu button and its
		// popup (the other two games, the lobby and the switch table buttons). Both popups start hidden.
		private static void tableMenus(GameObject root) {
			child(root, "EventSystem").AddComponent<EventSystem>();

			ChatWindowScript chat = EngineRuntime.createSceneObject("ChatWindowScript", typeof(ChatWindowScript)).GetComponent<ChatWindowScript>();
			chat.transform.SetParent(root.transform, false);
			// the message button is a prefab, cloned for each message; the field has the name the script reads a send from
			UnityEngine.Object.DestroyImmediate(chat.chatCustomMsgBut);
			chat.chatCustomMsgBut = Resources.Load<GameObject>("Prefabs/Common/ChatButScript");
			if (chat.chatCustomMsgBut.GetComponent<Button>() == null)
				chat.chatCustomMsgBut.AddComponent<Button>();
			child(chat.gameObject, "chatViewportContent").tag = "chatViewportContent";
			chat.inputTextField.name = "InputField";
			child(chat.gameObject, "sendBut").AddComponent<Button>().onClick.AddListener(chat.onSendButClick);
			chat.gameObject.SetActive(false);
			Button chatButton = child(root, "chatButton").AddComponent<Button>();
			chatButton.onClick.AddListener(() => chat.showPopup());
			chatButton.onClick.AddListener(chat.chatWindowOpened);

			BackMenu menu = EngineRuntime.createSceneObject("BackMenu", typeof(BackMenu)).GetComponent<BackMenu>();
			menu.transform.SetParent(root.transform, false);
			menu.gameIconSprite = Array.ConvertAll(new[] { "teenpattiIcon", "rummyIcon", "pokerIcon" }, icon => Resources.Load<Sprite>("Sprites/Common/" + icon));
			menu.playTexts = new[] { Resources.Load<Sprite>("Sprites/Common/playText"), Resources.Load<Sprite>("Sprites/Common/playAgainText") };
			menu.backMenuBtn = new Button[2];
			menu.playTextImg = new Image[2];
			UnityAction[] switchGame = { menu.onStoreClick, menu.onSettingsClick };
			for (int i = 0; i < 2; i++) {
				GameObject game = child(menu.gameObject, "gameButton" + i);
				game.AddComponent<Image>();
				menu.backMenuBtn[i] = game.AddComponent<Button>();
				menu.backMenuBtn[i].onClick.AddListener(switchGame[i]);
				menu.playTextImg[i] = child(game, "playText").AddComponent<Image>();
				menu.playTextImg[i].sprite = menu.playTexts[0];
			}
			child(menu.gameObject, "lobbyButton").AddComponent<Button>().onClick.AddListener(menu.onExitToLobby);
			menu.switchTableButton.gameObject.AddComponent<SwitchTableText>();
			menu.switchTableButton.onClick.AddListener(menu.switchTable);
			menu.txtSwitchTable.transform.SetParent(menu.switchTableButton.transform, false);
			menu.txtSwitchTable.text = "Switch Table";
			menu.gameObject.SetActive(false);
			child(root, "backMenuButton").AddComponent<Button>().onClick.AddListener(() => menu.showPopup());
		}

		// The test scene: five seats in view, its dealing, side show and jackpot views.
		private static void furnishGamePlayScene(GameObject root) {
			GamePlayScene scene = root.GetComponent<GamePlayScene>();
			scene.playerViews = teenpattiSeats(root.transform);
			teenpattiDealing(scene.cardDealing);
			teenpattiSideShow(scene.sideshowScript);
			scene.showTextGrp.gameObject.SetActive(false);
			JackpotScript jackpot = scene.jackpotScript;
			jackpot.winnerPopupAmount.transform.SetParent(jackpot.winnerPopup.transform, false);
			foreach (Component part in new Component[] { jackpot.winnerName, jackpot.winnerAmount, jackpot.winnerPic })
				part.transform.SetParent(jackpot.winner.transform, false);
			foreach (GameObject part in new[] { jackpot.hint, jackpot.winnerPopup, jackpot.winner, jackpot.splitText.gameObject })
				part.SetActive(false);
			teenpattiSprites();
		}

		// A PlayerView on each chair, each hand three cards of 85 x 120 whose faces and backs start hidden.
		private static PlayerView[] teenpattiSeats(Transform parent) {
			PlayerView[] seats = new PlayerView[teenpattiChairs.Length];
			for (int chair = 0; chair < seats.Length; chair++) {
				PlayerView seat = seats[chair] = EngineRuntime.createSceneObject("chair" + chair, typeof(PlayerView)).GetComponent<PlayerView>();
				seat.transform.SetParent(parent, false);
				seat.transform.localPosition = teenpattiChairs[chair];
				seat.chairNumber = chair;
				seat.handCards.cardFront = new Image[3];
				for (int i = 0; i < 3; i++) {
					GameObject card = EngineRuntime.createSceneObject("card" + i, typeof(CardView));
					card.transform.SetParent(seat.handCards.transform, false);
					((RectTransform)card.transform).sizeDelta = new Vector2(85, 120);
					seat.handCards.cardFront[i] = card.AddComponent<Image>();
					seat.handCards.cardFront[i].sprite = teenpattiSprite("cardFace");
					CardView cardView = card.GetComponent<CardView>();
					cardView.back.AddComponent<Image>().sprite = teenpattiSprite("cardBack");
					cardView.jokerIcon.AddComponent<Image>().sprite = teenpattiSprite("joker");
				}
				seat.seeButton.AddComponent<Button>().onClick.AddListener(seat.onSeeClicked);
				foreach (GameObject part in new[] { seat.handCards.gameObject, seat.seeButton, seat.dealerIcon, seat.chatText.gameObject })
					part.SetActive(false);
			}
			return seats;
		}

		// One layer a chair for the cards in flight.
		private static void teenpattiDealing(CardDealing dealing) {
			dealing.cardBack = teenpattiSprite("cardBack");
			for (int chair = 0; chair < dealing.layers.Length; chair++) {
				dealing.layers[chair] = new GameObject("layer" + chair);
				dealing.layers[chair].transform.SetParent(dealing.transform, false);
			}
		}

		private static void teenpattiSideShow(SideShowScript sideShow) {
			sideShow.requestText.gameObject.SetActive(false);
			sideShow.resultText.gameObject.SetActive(false);
		}

		// Red and black ranks from the ace to the king, and the suits in the order of Variation.SUITS.
		private static void teenpattiSprites() {
			TeenPattiSprites sprites = EngineRuntime.createSceneObject("TeenPattiSprites", typeof(TeenPattiSprites)).GetComponent<TeenPattiSprites>();
			string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
			sprites.redNumbers = Array.ConvertAll(ranks, rank => teenpattiSprite("red_" + rank));
			sprites.blackNumbers = Array.ConvertAll(ranks, rank => teenpattiSprite("black_" + rank));
			sprites.suites = Array.ConvertAll(new[] { "spade", "heart", "diamond", "club" }, teenpattiSprite);
		}

		private static Sprite teenpattiSprite(string name) {
			return Resources.Load<Sprite>("Sprites/TeenPatti/" + name);
		}

		// The popup templates' buttons, wired once: their clones carry the same wiring.
		private static void teenpattiPopups() {
			ForceCardUseConfirmPopup confirm = Resources.Load<ForceCardUseConfirmPopup>("Prefabs/TeenPatti/ForceCardUseConfirmPopup");
			teenpattiButton(confirm.yesButton.transform, confirm.yesClicked);
			teenpattiButton(confirm.noButton.transform, confirm.noCLicked);
			ForceShowPopup forceShow = Resources.Load<ForceShowPopup>("Prefabs/TeenPatti/ForceShowPopup");
			teenpattiButton(forceShow.transform, forceShow.onOkClicked, "okButton");
			NolimitCountPopup count = Resources.Load<NolimitCountPopup>("Prefabs/TeenPatti/NolimitCountPopup");
			teenpattiButton(count.transform, count.onOKClick, "okButton");
		}

		private static void teenpattiButton(Transform owner, UnityAction action, string child = null) {
			Transform target = child == null ? owner : owner.Find(child);
			if (target == null) {
				target = new GameObject(child).transform;
				target.SetParent(owner, false);
			}
			if (target.GetComponent<Button>() == null)
				target.gameObject.AddComponent<Button>().onClick.AddListener(action);
		}
	}
}

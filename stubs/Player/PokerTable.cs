// The poker table scene (9) as the player builds it: what it holds beyond the controller's blank fields.
using PokerGame;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerStub {
	public partial class Player {
		private const int POKER_SEATS = 5;
		private const int POKER_BOARD = 5;

		private static void furnishPokerTable(GameObject root) {
			PokerGameController table = root.GetComponent<PokerGameController>();
			// The bar: its buttons named as PokerGamePlayButtonScript reads them, in the row of play
			// buttons and hidden until a turn shows them; the amounts on their buttons; the raise slider.
			PokerBottomBar bar = table.bottomBar;
			Transform row = bar.gamePlayButtons.transform;
			bar.foldButton = pokerButton(bar.foldButton, "foldButton", row);
			bar.callButton = pokerButton(bar.callButton, "callButton", row);
			bar.checkButton = pokerButton(bar.checkButton, "checkButton", row);
			bar.betButton = pokerButton(bar.betButton, "betButton", row);
			bar.allInButton = pokerButton(bar.allInButton, "allInButton", row);
			bar.raiseButton = pokerButton(bar.raiseButton, "raiseButton", row);
			bar.betActiveButton = pokerButton(bar.betActiveButton, "betActiveButton", row);
			bar.checkChkButton = pokerButton(bar.checkChkButton, "checkChkButton", row);
			bar.checkFoldButton = pokerButton(bar.checkFoldButton, "checkFold", row);
			bar.checkCallButton = pokerButton(bar.checkCallButton, "checkCall", row);
			bar.checkOrFoldButton = pokerButton(bar.checkOrFoldButton, "checkOrFold", row);
			bar.callAnyButton = pokerButton(bar.callAnyButton, "callAny", row);
			bar.callValue.transform.SetParent(bar.callButton.transform);
			bar.allInValue.transform.SetParent(bar.allInButton.transform);
			bar.checkCallValue.transform.SetParent(bar.checkCallButton.transform);
			foreach (Text value in new[] { bar.smallBlindValue, bar.bigBlindValue, bar.minBuyInValue, bar.maxBuyInValue })
				value.transform.SetParent(bar.infoBar.transform);
			RaiseSliderScript slider = pokerPart<RaiseSliderScript>(bar.transform, "raiseSlider");
			Object.DestroyImmediate(bar.raiseSlider);
			bar.raiseSlider = slider.gameObject;
			slider.betActiveAmountText.transform.SetParent(bar.betActiveButton.transform);

			for (int i = 0; i < POKER_SEATS; i++) {
				PokerPlayerView seat = pokerPart<PokerPlayerView>(table.pokerSeat.transform, "seat" + i);
				seat.chipContainer.gameObject.SetActive(false);
				seat.chatText.gameObject.SetActive(false);
				table.pokerSeat.playerViews.Add(seat);
			}

			// The board: five card places in a line, each with its raised highlight place; the cards
			// lie there hidden until dealt.
			TableCardsThrow board = table.tableCards;
			board.TableCards = new CommunityCard[POKER_BOARD];
			board.TargetPos = new GameObject[POKER_BOARD];
			board.SecondTargets = new GameObject[POKER_BOARD];
			for (int i = 0; i < POKER_BOARD; i++) {
				Vector3 place = new Vector3(120 * i - 240, 0, 0);
				board.TargetPos[i] = new GameObject("cardPlace" + i);
				board.TargetPos[i].transform.SetParent(board.transform);
				board.TargetPos[i].transform.localPosition = place;
				board.SecondTargets[i] = new GameObject("cardHighlightPlace" + i);
				board.SecondTargets[i].transform.SetParent(board.transform);
				board.SecondTargets[i].transform.localPosition = place + new Vector3(0, 40, 0);
				CommunityCard card = pokerPart<CommunityCard>(board.transform, "card" + i);
				card.transform.localPosition = place;
				card.transform.localScale = new Vector3(0.7049906f, 0.7049906f, 0.7049906f);
				card.dimImage.SetActive(false);
				card.gameObject.SetActive(false);
				board.TableCards[i] = card;
			}
			table.potContainer.gameObject.SetActive(false);
			table.tableAnnouncement.announceMsg.transform.SetParent(table.tableAnnouncement.announcementsView.transform);
			table.tableAnnouncement.announcementsView.SetActive(false);
			tableMenus(root);
		}

		// A part of the table as its prefab gives it (the component with its blank fields), named.
		private static T pokerPart<T>(Transform parent, string name) where T : Component {
			GameObject part = Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name), parent);
			part.name = name;
			return part.GetComponent<T>();
		}

		private static GameObject pokerButton(GameObject blank, string name, Transform row) {
			GameObject button = pokerPart<PokerGamePlayButtonScript>(row, name).gameObject;
			button.AddComponent<Button>();
			button.SetActive(false);
			Object.DestroyImmediate(blank);
			return button;
		}
	}
}

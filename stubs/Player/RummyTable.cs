// The rummy table scene (7) as the player builds it: what it holds beyond the controller's blank fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PlayerStub {
	public partial class Player {
		private static bool rummyPrefabsFurnished;

		private static void furnishRummyTable(GameObject root) {
			// Five seats, the first one this player's.
			RummyPlayerProfiles profiles = root.GetComponent<RummyGameController>().getRummyPlayerProfiles();
			for (int i = 0; i < 5; i++) {
				RummyPlayerView seat = EngineRuntime.createSceneObject("seat" + i, typeof(RummyPlayerView)).GetComponent<RummyPlayerView>();
				seat.transform.SetParent(profiles.transform, false);
				seat.chatText.gameObject.SetActive(false);
				profiles.playerViewList.Add(seat);
			}
			tableMenus(root);

			// The card faces by value ("13s"), the printed joker "j", and the group bar parts.
			RummySprites sprites = EngineRuntime.createSceneObject("RummySprites", typeof(RummySprites)).GetComponent<RummySprites>();
			sprites.transform.SetParent(root.transform, false);
			foreach (string suit in new[] { "clubs", "diamonds", "hearts", "spades" }) {
				Sprite[] faces = new Sprite[13];
				for (int number = 1; number <= 13; number++)
					faces[number - 1] = Resources.Load<Sprite>("Sprites/Rummy/" + number + suit[0]);
				setField(sprites, suit, faces);
			}
			setField(sprites, "jokerCard", Resources.Load<Sprite>("Sprites/Rummy/j"));
			foreach (string colour in new[] { "green", "red", "yellow" })
				setField(sprites, colour + "GroupHolder", new List<Sprite> {
					Resources.Load<Sprite>("Sprites/Rummy/" + colour + "SharpEdge"),
					Resources.Load<Sprite>("Sprites/Rummy/" + colour + "CurvedEdge"),
					Resources.Load<Sprite>("Sprites/Rummy/" + colour + "MiddleBar"),
				});

			if (rummyPrefabsFurnished)
				return;
			rummyPrefabsFurnished = true;
			// The prefabs of the rummy assets: the parts that start hidden, and the popup buttons.
			GameObject card = Resources.Load<GameObject>("Prefabs/Rummy/RummySingleCard");
			hide(card, "GreyoutImage", "jokerView");
			// a finger on a card: pointer down, drag and pointer up
			RummySingleCard touches = card.GetComponent<RummySingleCard>();
			// Unity's EventTrigger has no pointerDown, drag or pointerUp fields; it keeps a
			// triggers list of entries, each pairing an EventTriggerType with its callback. The
			// EventTrigger in these stubs has its own three UnityEvents, so the card's handlers
			// are added to them directly.
			EventTrigger trigger = card.AddComponent<EventTrigger>();
			trigger.pointerDown.AddListener(touches.mouseDown);
			trigger.drag.AddListener(touches.mouseDrag);
			trigger.pointerUp.AddListener(touches.mouseUp);
			DealsRummyTournamentResultPopup result = Resources.Load<DealsRummyTournamentResultPopup>("Prefabs/Rummy/DealsRummyTournamentResultPopup");
			hide(result.gameObject, "rank1", "rank2", "rank3", "chipFlyAnim");
			furnishDealsPopupButtons(result.gameObject, result.onOkayBtnClick, result.onContinueClick, result.onLobbyBtnClick);
			DealsRummyTournamentLostPopup lost = Resources.Load<DealsRummyTournamentLostPopup>("Prefabs/Rummy/DealsRummyTournamentLostPopup");
			furnishDealsPopupButtons(lost.gameObject, lost.onOkayBtnClick, lost.onContinueClick, lost.onLobbyBtnClick);
		}

		private static void furnishDealsPopupButtons(GameObject popup, UnityEngine.Events.UnityAction okay, UnityEngine.Events.UnityAction resume, UnityEngine.Events.UnityAction lobby) {
			hide(popup, "okayBtn", "continueBtn", "lobbyBtn");
			button(popup, "okayBtn").onClick.AddListener(okay);
			button(popup, "continueBtn").onClick.AddListener(resume);
			button(popup, "lobbyBtn").onClick.AddListener(lobby);
		}

		private static void setField(object target, string name, object value) {
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}

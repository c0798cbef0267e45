// The lobby scenes (3 main lobby; 4, 6, 8 the game lobbies) and the prefabs of the common assets
// as the player builds them: the header and the player's profile beside the controller, buttons
// wired as in the scene and the prefabs, and the parts that start hidden.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerStub {
	public partial class Player {
		private static void furnishLobby(GameObject root) {
			LobbyParentController lobby = root.GetComponent<LobbyParentController>();
			lobby.playNowButtons.transform.GetChild(0).gameObject.AddComponent<CanvasGroup>();
			lobby.lobbyBonusScript.gameObject.SetActive(false);

			GameObject header = EngineRuntime.createSceneObject("LobbyHeader", typeof(LobbyHeader));
			LobbyHeader lobbyHeader = header.GetComponent<LobbyHeader>();
			button(header, "settingsButton").onClick.AddListener(lobbyHeader.onSettingsBtnClick);
			button(header, "infoButton").onClick.AddListener(lobbyHeader.onInfoBtnClick);
			button(header, "rateUsButton").onClick.AddListener(lobbyHeader.onRateUsBtnClick);
			child(header, "inboxButton").AddComponent<Button>().onClick.AddListener(lobbyHeader.onInboxBtnClick);
			child(header, "backMenuButton").AddComponent<Button>().onClick.AddListener(lobbyHeader.onBackMenuBtnClick);

			GameObject profile = EngineRuntime.createSceneObject("LobbyPlayerProfile", typeof(LobbyPlayerProfile));
			button(profile, "backToLobby").onClick.AddListener(profile.GetComponent<LobbyPlayerProfile>().backToLobbyClicked);
			hide(profile, "backToLobby_tooltip");

			GameObject sprites = EngineRuntime.createSceneObject("LobbySprites", typeof(LobbySprites));
			List<Sprite> buttonSprites = new List<Sprite>();
			for (int i = 0; i < 12; i++)
				buttonSprites.Add(Resources.Load<Sprite>("Sprites/Lobby/PlayNowButton" + i));
			typeof(LobbySprites).GetField("playNowButtons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sprites.GetComponent<LobbySprites>(), buttonSprites);
		}

		// The prefab templates, wired once: their clones carry the same wiring.
		private static void furnishPrefabs() {
			GameObject playButton = Resources.Load<GameObject>("Prefabs/Common/Lobby/PlayButton");
			playButton.AddComponent<Button>().onClick.AddListener(playButton.GetComponent<PlayButton>().onButtonClick);

			AboutScript about = Resources.Load<AboutScript>("Prefabs/Common/Popups/AboutScript");
			child(about.gameObject, "serviceButton").AddComponent<Button>().onClick.AddListener(about.onServiceBtnclick);
			child(about.gameObject, "policyButton").AddComponent<Button>().onClick.AddListener(about.onPolicyClick);

			SettingsPopup settings = Resources.Load<SettingsPopup>("Prefabs/Common/Popups/SettingsPopup");
			child(settings.gameObject, "soundButton").AddComponent<Button>().onClick.AddListener(settings.onSoundClick);
			child(settings.gameObject, "vibrationButton").AddComponent<Button>().onClick.AddListener(settings.onVibrationClick);

			AdhocIconScript adhocIcon = Resources.Load<AdhocIconScript>("Prefabs/Common/AdhocIconScript");
			adhocIcon.gameObject.AddComponent<Button>().onClick.AddListener(adhocIcon.onIconClick);

			Resources.Load<PaymentFailurePopupScript>("Prefabs/Common/Popups/PaymentFailurePopupScript").tryAgainBut.AddComponent<Button>();
			button(Resources.Load<GameObject>("Prefabs/Common/Popups/PaymentSuccessPopupScript"), "okBut");
			NotEnoughChipsPopup notEnoughChips = Resources.Load<NotEnoughChipsPopup>("Prefabs/Common/Popups/NotEnoughChipsPopup");
			child(notEnoughChips.gameObject, "storeButton").AddComponent<Button>().onClick.AddListener(notEnoughChips.showStore);

			PokerStakeButton stake = Resources.Load<PokerStakeButton>("Prefabs/Poker/PokerStakeButton");
			stake.gameObject.AddComponent<Button>().onClick.AddListener(stake.onStakeClick);

			ContextualDealScript deal = Resources.Load<ContextualDealScript>("Prefabs/Common/ContextualDealScript");
			deal.dealBtn.onClick.AddListener(deal.dealButtonClick);
			child(deal.popup.gameObject, "buyButton").AddComponent<Button>().onClick.AddListener(deal.buyButtonClick);
		}
	}
}

// The lobby scenes (3 main lobby; 4, 6, 8 the game lobbies) and the prefabs of the common assets
// as the player builds them: the header and the player's profile beside the controller, buttons
// wired as in the scene and the prefabs, and the parts that start hidden.
using System;
using System.Collections.Generic;
using System.Linq;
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
			playButtonTag(playButton.GetComponent<PlayButton>());
			playButtonStakeBar(playButton.GetComponent<PlayButton>());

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

			MegaBonusPopUp megaBonus = Resources.Load<MegaBonusPopUp>("Prefabs/Common/Popups/MegaBonusPopUp");
			GameObject okButton = child(megaBonus.gameObject, "okButton");
			okButton.AddComponent<Button>().onClick.AddListener(megaBonus.OnBtnClicked);
			megaBonus.btnText.transform.SetParent(okButton.transform, false);
			// the boot amount's chip in a group of its own, which a bonus without a boot amount hides
			foreach (MegaBonusTextHandler holder in new[] { megaBonus.bonusTextHolder, megaBonus.expiredTextHolder })
				holder.chipImg.transform.SetParent(child(holder.gameObject, "bootChip").transform, false);
			MegaBonusGotBonus gotBonus = Resources.Load<MegaBonusGotBonus>("Prefabs/Common/Popups/MegaBonusGotBonus");
			child(gotBonus.gameObject, "okButton").AddComponent<Button>().onClick.AddListener(gotBonus.OnOkClicked);
			switchPopups();
		}

		// The play button's tag: one object carries PlayButtonBottomTag and MegaBonusTag, as MegaBonusTag.setMegaBonusData
		// expects, and the button's bottomTag, bottomTagScript and megaBonusTag all point at it; the blank objects the
		// fields got stay hidden. The tag's three animator controllers are normal, alert and completed.
		private static void playButtonTag(PlayButton play) {
			PlayButtonBottomTag bottomTag = (PlayButtonBottomTag) field(play, "bottomTagScript");
			MegaBonusTag blankTag = (MegaBonusTag) field(play, "megaBonusTag");
			MegaBonusTag megaBonusTag = bottomTag.gameObject.AddComponent<MegaBonusTag>();
			foreach (FieldInfo f in typeof(MegaBonusTag).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(megaBonusTag, f.GetValue(blankTag));
			foreach (Transform part in blankTag.transform.Cast<Transform>().ToList())
				part.SetParent(bottomTag.transform, false);
			foreach (GameObject blank in new[] { blankTag.gameObject, (GameObject) field(play, "bottomTag"), bottomTag.megabonusTag.gameObject })
				blank.SetActive(false);
			bottomTag.gameObject.name = "bottomTag";
			setField(play, "bottomTag", bottomTag.gameObject);
			setField(play, "megaBonusTag", megaBonusTag);
			bottomTag.megabonusTag = megaBonusTag;
			bottomTag.playButton = play;
			setField(megaBonusTag, "controller", Enumerable.Range(0, 3).Select(i => Resources.Load<RuntimeAnimatorController>("Animations/MegaBonusTag" + i)).ToArray());
			megaBonusTag.bottomTagBtn.onClick.AddListener(bottomTag.OnBtnClicked);
		}

		// The stake bar holds the chip, the stake and its arrows, which step the stake.
		private static void playButtonStakeBar(PlayButton play) {
			Transform stakeBar = ((GameObject) field(play, "stakeBar")).transform;
			foreach (string part in new[] { "stakeChipIcon", "stakeValue", "leftArrow", "rightArrow" })
				((Component) field(play, part)).transform.SetParent(stakeBar, false);
			((Button) field(play, "leftArrow")).onClick.AddListener(play.leftArrowClicked);
			((Button) field(play, "rightArrow")).onClick.AddListener(play.rightArrowClicked);
		}

		// The switch popups' three rows, each a button named switch0..2 that takes its offer; the limit and the bonus
		// each in a group of its own, which a zero value hides.
		private static void switchPopups() {
			SwithLobbyPopupScript lobbyPopup = Resources.Load<SwithLobbyPopupScript>("Prefabs/Common/Popups/SwithLobbyPopupScript");
			SwitchPopupScript tablePopup = Resources.Load<SwitchPopupScript>("Prefabs/Common/Popups/SwitchPopupScript");
			lobbyPopup.switchLobbyObj = new SwitchLobbyBtnScript[3];
			tablePopup.switchGameObj = new SwitchGameBtnScript[3];
			lobbyPopup.bgImgSprite = tablePopup.bgImgSprite = switchSprites("game");
			tablePopup.bgSpriteTxt = switchSprites("gameText");
			for (int i = 0; i < 3; i++) {
				SwitchLobbyBtnScript lobbyRow = EngineRuntime.createSceneObject("option" + i, typeof(SwitchLobbyBtnScript)).GetComponent<SwitchLobbyBtnScript>();
				UnityEngine.Object.DestroyImmediate(lobbyRow.switchLobbyScript.gameObject);
				lobbyRow.switchLobbyScript = lobbyPopup;
				lobbyRow.bgBtn.name = "switch" + i;
				lobbyRow.bgBtn.onClick.AddListener(lobbyRow.btnClicked);
				Transform limit = child(lobbyRow.gameObject, "limit").transform;
				lobbyRow.gameText.transform.SetParent(limit, false);
				lobbyRow.gameImg.transform.SetParent(limit, false);
				lobbyRow.bonusText.transform.SetParent(lobbyRow.bounsObj.transform, false);
				lobbyRow.gameChips.transform.SetParent(lobbyRow.bounsObj.transform, false);
				lobbyRow.transform.SetParent(lobbyPopup.transform, false);
				lobbyPopup.switchLobbyObj[i] = lobbyRow;

				SwitchGameBtnScript tableRow = EngineRuntime.createSceneObject("option" + i, typeof(SwitchGameBtnScript)).GetComponent<SwitchGameBtnScript>();
				tableRow.buttonBgImg.name = "switch" + i;
				tableRow.buttonBgImg.onClick.AddListener(tableRow.btnClicked);
				tableRow.bonusTxt.transform.SetParent(tableRow.bonusTag.transform, false);
				tableRow.bonuschipsImg.transform.SetParent(tableRow.bonusTag.transform, false);
				tableRow.transform.SetParent(tablePopup.transform, false);
				tablePopup.switchGameObj[i] = tableRow;
			}
		}

		// By game id less 1: teen patti, rummy, poker.
		private static Sprite[] switchSprites(string name) {
			return Enumerable.Range(1, 3).Select(gid => Resources.Load<Sprite>("Sprites/Switch/" + name + gid)).ToArray();
		}

		// A private field's value (setField, beside the rummy table's, sets one).
		private static object field(object owner, string name) {
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}
	}
}

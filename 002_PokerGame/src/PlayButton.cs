/*
 * Drives one lobby play button. setButton fills the label, sprite, bonus tags, no-limit bottom tag
 * and download badge from a PlayButtonData and from socket messages cached in GameData.
 * setStakesList then shows a stake bar whose arrows step through stake templates that match the
 * stored player count. The current ante lives in local storage under buttonName +
 * "lastPlayedAnte": updateMinBuyIn writes it, and the arrow handlers, checkArrows and
 * canPlayNextStakeTable read it. setButton must run first, because every other method reads
 * buttonData. The right-arrow glow loops only while a higher stake is open and affordable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using CommonMessage;
using CommonLibrary;
using Newtonsoft.Json;

public class PlayButton : MonoBehaviour
{

	[SerializeField]
	private Image buttonBG;

	[SerializeField]
	private Image 	newTag;

	[SerializeField]
	private Image 	superBonusTag;

	[SerializeField]
	private Text 	playNowText;
	
	[SerializeField]
	private Text 	bonusText;

	[SerializeField]
	private GameObject stakeBar;

	[SerializeField]
	private Image 	stakeChipIcon;

	[SerializeField]
	private LabelTick stakeValue;

	[SerializeField]
	private Button leftArrow;

	[SerializeField]
	private Button rightArrow;

	[SerializeField]
	private Image leftArrowGlow;

	[SerializeField]
	private Image rightArrowGlow;

	[SerializeField]
	private GameObject raiseArrow;

	[SerializeField]
	private Image _downloadImg;

	[SerializeField]
	private GameObject jackpotAnimGO;

	[SerializeField]
	private GameObject bottomTag;

	[SerializeField]
	private MegaBonusTag megaBonusTag;
	
	private Tween leftGlowTween;

	private Tween rightGlowTween;

	/// <summary>
	/// Set only by setButton; stake methods and ChangeName dereference it, so they need setButton
	/// to have run first.
	/// </summary>
	private PlayButtonData buttonData;
    public GameObject shineGameObj;
    [SerializeField]
    private PlayButtonBottomTag bottomTagScript;
    [SerializeField]
    private GameObject guaranteedBonusGO;

    /// <summary>
    /// Stops both looping glow tweens and zeroes the glow alpha, so a hidden button keeps no tween
    /// running.
    /// </summary>
    void OnDisable() {
		killGlow (true);
		killGlow (false);
	}
		
	public void setButton(PlayButtonData data) {
		buttonData = data;
		
		buttonBG.sprite = LobbySprites.Instance.getSprite(buttonData.buttonName);
		
		// Only the text after the first colon is shown: "A:B" shows "B" and "A:B:C" also shows
		// "B". The sprite lookup above still uses the full name.
		if (buttonData.buttonName.Contains (":")) {
			playNowText.text = buttonData.buttonName.Split(new char[]{':'})[1];
		} else {
			playNowText.text = buttonData.buttonName;
		}
		playNowText.fontSize = buttonData.fontSize;
		playNowText.color = buttonData.fontColor;
		
		ClaimNoLimitBonusResponse response = GameData.Instance.getSocketMessage<ClaimNoLimitBonusResponse> ();
		// The super bonus tag changes only when a bonus response is cached; otherwise a pooled
		// button keeps its last tag state. It shows only when the server flag is on and the data
		// has non-empty superBonusText.
		if (response != null) {
			bool hasSuperBonus = response.nolimitBonusEnabled;
			
			bool showSuperBonusTag = false;
			if(hasSuperBonus && buttonData.hasSuperBonus) {
				showSuperBonusTag = true;
				bonusText.text = buttonData.superBonusText;
			}
			superBonusTag.gameObject.SetActive(showSuperBonusTag);
		}

        ABFeatures featureMessage = GameData.Instance.getSocketMessage<ABFeatures> ();
		JackpotWinnerDetails message = GameData.Instance.getSocketMessage<JackpotWinnerDetails> ();
		jackpotAnimGO.gameObject.SetActive (false);

		newTag.gameObject.SetActive (buttonData.isNew);
		
		stakeBar.SetActive(false);

		stakeChipIcon.sprite = UtilLayer.Instance.getChip(GameData.Instance.gameId);
		raiseArrow.SetActive (buttonData.showRaiseArrow);

		// Branch order matters. The mega bonus look wins and hides the super bonus tag. The
		// no-limit look needs nlButtonLook, a cached bonus response and a name of exactly "NO
		// LIMIT". Any other case hides the mega bonus tag.
		if (buttonData.showMegaBonusTag) {
				megaBonusTag.setMegaBonusData();
				superBonusTag.gameObject.SetActive(false);
				this.bottomTag.GetComponent<PlayButtonBottomTag>().tagType = BottomTagType.MegaBonus;
		} else if (featureMessage != null && featureMessage.nlButtonLook && response != null && this.buttonData.buttonName=="NO LIMIT" ) {
			jackpotAnimGO.SetActive (true);
			this.bottomTag.SetActive (true);
			this.bottomTag.GetComponent<PlayButtonBottomTag>().tagType = BottomTagType.NoLimit;
			superBonusTag.gameObject.SetActive(false);
			TrackingData td = TrackingData.Instance;
			// A gcount of 0 shows the guaranteed-bonus object. Otherwise the remaining count is
			// shown with "Game" or "Games" and tracked as, for example, "3/10" from gcount and
			// endGameCount.
			if (response.gcount == 0) {
                bottomTagScript.gamesLeftGO.SetActive(false);
                bottomTagScript.playXGamesGO.SetActive(false);
                guaranteedBonusGO.SetActive(true);
				td.setSt2("Guaranteed");
			} else {
                bottomTagScript.gamesLeftGO.SetActive(false);
                bottomTagScript.playXGamesGO.SetActive(true);
                guaranteedBonusGO.SetActive(false);
                bottomTagScript.txtGamesLeftPlayXGames.text = string.Empty + response.gcount;
                if (response.gcount == 1) {
                    bottomTagScript.gameTxt.text = "Game";
                } else {
                    bottomTagScript.gameTxt.text = "Games";
                }

                td.setSt2 (response.gcount + "/" + featureMessage.endGameCount);
			}
			if (message != null) {
				td.setSt3 (message.jackpotAmtWon.ToString ());
			}
			// This tracking event fires on every setButton call that takes the no-limit branch.
			td.setName ("NLNewLook");
			td.setValue (string.Empty);
			TrackingUtility.getInstance ().trackAction (td);
		} else {
			megaBonusTag.gameObject.SetActive(false);
		}

		// Matched against the full buttonName, so a name with a colon prefix falls to default and
		// hides the badge.
		switch (buttonData.buttonName) {
		case "TEEN PATTI":
			setDownloadStatus (GameLoaderConstants.GameAssetCategory.k_eTeenpattiAssets);
			break;
		case "POKER":
			setDownloadStatus (GameLoaderConstants.GameAssetCategory.k_ePokerAssets);
			break;
		case "RUMMY":
			setDownloadStatus (GameLoaderConstants.GameAssetCategory.k_eRummyAssets);
			break;
		default:
			_downloadImg.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Hides the badge first, so it shows only when this category's stored status is
	/// download-attempted.
	/// </summary>
	private void setDownloadStatus(GameLoaderConstants.GameAssetCategory category) {
		_downloadImg.enabled = false;

		if (GameLoader.Instance.getDownloadPrefsStatus (category) == GameLoaderConstants.DownloadPrefStatus.k_eDownloadAttempted) {
			_downloadImg.enabled = true;
		}
	}
	
	/// <summary>
	/// The list and default are stored before any mega bonus adjustment, so selectedStake keeps the
	/// original default. The stake bar appears only for a non-empty list.
	/// </summary>
	public void setStakesList(List<TemplateDetailResponse> stakesList, int defaultStake) {
		
		buttonData.playStakes = stakesList;
		buttonData.selectedStake = defaultStake;
		
		if (stakesList.Count > 0) {
			stakeBar.SetActive(true);

			MegaBonusDetails megaBonusMessage = GameData.Instance.getSocketMessage<MegaBonusDetails>();

			// The first time the session flag is unset and the boot amount is at least the
			// default, the shown stake jumps to the boot amount and the tag appears. Later calls
			// hide the tag when the boot amount exceeds the default.
			if(buttonData.showMegaBonusTag && megaBonusMessage != null && !RummyGameData.Instance.isMegaBonusPRTempleteShown && megaBonusMessage.bootAmount >= defaultStake){
				RummyGameData.Instance.isMegaBonusPRTempleteShown = true;
				defaultStake = (int)megaBonusMessage.bootAmount;
				megaBonusTag.gameObject.SetActive(true);
			}else if(buttonData.showMegaBonusTag && megaBonusMessage != null && RummyGameData.Instance.isMegaBonusPRTempleteShown && megaBonusMessage.bootAmount > defaultStake){
				megaBonusTag.gameObject.SetActive(false);
			}

			// updateMinBuyIn stores the ante that checkArrows and startGlow read back, so it must
			// come before them.
			stakeValue.setInitialValue(defaultStake, true);
			updateMinBuyIn(defaultStake);
			checkArrows();
			startGlow(true);
		} else {
			stakeBar.SetActive(false);
		}
	}
	
	/// <summary>
	/// An ante of 0 or less falls back to the first template's ante, which needs a non-empty
	/// playStakes. The rest centres the chip, padding and text as one group. With chip width 40 and
	/// text width 60: padding 6, total 106, chip x = (40-106)/2 = -33, text x = -33+20+6+30 = 23.
	/// The group then spans -53 to 53.
	/// </summary>
	private void updateMinBuyIn(int ante) {
		if (ante <= 0) {
			ante = buttonData.playStakes[0].ante;
		}
		stakeValue.setInitialValue (ante, true);
		
		// stake value is filled at this point, actual pref size, not tweened.
		
		float valueWidth = stakeValue.text.preferredWidth;

		float chipWidth = stakeChipIcon.rectTransform.rect.width;
		
		float padding = chipWidth*0.15f;
		
		float totalContentWidth = valueWidth + chipWidth + padding;
		
		Vector2 chipPosition = stakeChipIcon.transform.localPosition;
		chipPosition.x = (chipWidth - totalContentWidth)*0.5f;
		stakeChipIcon.transform.localPosition = chipPosition;
		
		Vector2 valuePosition = stakeValue.text.transform.localPosition;
		valuePosition.x = chipPosition.x + chipWidth*0.5f + padding + valueWidth*0.5f;
		stakeValue.text.transform.localPosition = valuePosition;

		// store chip to pref for faster callbacks
		LocalStorageUtility.storeLocally (buttonName + "lastPlayedAnte", ante);
	}
	
	/// <summary>
	/// Also the prefix of the local-storage key that holds this button's current ante.
	/// </summary>
	public string buttonName {
		get { return buttonData.buttonName; }
	}
	
	/// <summary>
	/// Clicks are routed by button name; PlayButtonBottomTag reuses this for no-limit clicks.
	/// </summary>
	public void onButtonClick() {
		
		GamePlayUtils.playButtonClickSound();
		
		LobbyParentController.Instance.playNowButtonClicked(buttonData.buttonName);
	}

	/// <summary>
	/// PlayNowButtons reads this to compute row spacing.
	/// </summary>
	public float width {
		get { return ((RectTransform)transform).rect.width; }
	}

	/// <summary>
	/// Scans from the end for the last template that matches the stored player count with a lower
	/// ante. With antes sorted ascending, 10, 20, 50 from 50 moves to 20. With no match nothing
	/// happens. The tracked value is the ante before the change.
	/// </summary>
	public void leftArrowClicked() {
		
		GamePlayUtils.playButtonClickSound();
		
		List<TemplateDetailResponse> stakesList = buttonData.playStakes;
		
		int numberOfPlayers = 
			LocalStorageUtility.getIntValue ("numberOfPlayers"); 
			
		
		
		// The stored int is widened to long for the comparisons below.
		long lastPlayedAnte =
			LocalStorageUtility.getIntValue (buttonName + "lastPlayedAnte");
		
		int count = stakesList.Count;
		for (int i = count - 1; i >= 0; i--) {
			TemplateDetailResponse stakesDetail = stakesList[i]; 
			
			if (stakesDetail.maxPlayer == numberOfPlayers 
			    && stakesDetail.ante < lastPlayedAnte) {
				
				isShowMegaBonusTag (stakesDetail.ante);
				
				updateMinBuyIn(stakesDetail.ante);
				checkArrows();

				TrackingData td = TrackingData.Instance;
				td.setSt1 ("MultHS");
				td.setName ("TableDecrease");
				td.setValue (lastPlayedAnte+string.Empty);
				TrackingUtility.getInstance().trackAction (td);
				return;
			}
		}
	}
	
	/// <summary>
	/// Mirrors leftArrowClicked: takes the first matching template whose ante is above the stored
	/// one. From 10 with antes 10, 20, 50 it moves to 20.
	/// </summary>
	public void rightArrowClicked() {
		
		GamePlayUtils.playButtonClickSound();
		List<TemplateDetailResponse> stakesList = buttonData.playStakes;
		
		int numberOfPlayers = 
			LocalStorageUtility.getIntValue ("numberOfPlayers"); 
		
			
		long lastPlayedAnte =
			LocalStorageUtility.getIntValue (buttonName + "lastPlayedAnte");  
		
		int count = stakesList.Count;
		for (int i = 0; i < count; i++) {
			TemplateDetailResponse stakesDetail = stakesList[i]; 
			
			if (stakesDetail.maxPlayer == numberOfPlayers 
			    && stakesDetail.ante > lastPlayedAnte) {
				
				isShowMegaBonusTag (stakesDetail.ante);
				
				updateMinBuyIn(stakesDetail.ante);
				checkArrows();

				TrackingData td = TrackingData.Instance;
				td.setSt1 ("MultHS");
				td.setName ("TableIncrease");
				td.setValue (lastPlayedAnte+string.Empty);
				TrackingUtility.getInstance().trackAction (td);
				return;
			}
		}
	}


	/// <summary>
	/// The tag shows at or above the boot amount, so stepping to a lower ante hides it.
	/// </summary>
	private void isShowMegaBonusTag(int ante){
		MegaBonusDetails megaBonusMessage = GameData.Instance.getSocketMessage<MegaBonusDetails>();
		bool showMegaBonusTag = buttonData.showMegaBonusTag && megaBonusMessage != null && ante >= megaBonusMessage.bootAmount;
		megaBonusTag.gameObject.SetActive(showMegaBonusTag);
	}

	/// <summary>
	/// Both arrows are disabled first. Any matching template with a higher ante enables right, and
	/// any with a lower ante enables left; an equal ante enables neither. This only kills the right
	/// glow and never starts it.
	/// </summary>
	private void checkArrows() {

		List<TemplateDetailResponse> stakesList = buttonData.playStakes;
		
		int numberOfPlayers = 
			LocalStorageUtility.getIntValue ("numberOfPlayers"); 

		enableArrow (false, leftArrow);
		enableArrow (false, rightArrow);


		long lastPlayedAnte =
			LocalStorageUtility.getIntValue (buttonName + "lastPlayedAnte");     
		
		int count = stakesList.Count;
		for (int i = 0; i < count; i++) {
			TemplateDetailResponse playStake = stakesList[i];
			if (playStake.maxPlayer == numberOfPlayers) {
				
				if (lastPlayedAnte < playStake.ante) {
					enableArrow(true, rightArrow);
				}
				else if (lastPlayedAnte > playStake.ante) {
					enableArrow(true, leftArrow);
				}
			}
		}
		
		if (!rightArrow.interactable || !canPlayNextStakeTable ()) {
			killGlow (true);
		}
	}
	
	/// <summary>
	/// A null arrow is ignored.
	/// </summary>
	private void enableArrow(bool enable, Button arrow) {
		if (arrow != null) {
			arrow.interactable = enable;
		}
	}

	/// <summary>
	/// The loop stops at the first matching template above the stored ante. The result compares the
	/// account's chips, or 0 with no account message, to that template's minBuyin. An empty list
	/// returns false.
	/// </summary>
	private bool canPlayNextStakeTable() {
		
		List<TemplateDetailResponse> stakesList = buttonData.playStakes;
		
		int numberOfPlayers = 
			LocalStorageUtility.getIntValue ("numberOfPlayers"); 
		
		long lastPlayedAnte =
			LocalStorageUtility.getIntValue (buttonName + "lastPlayedAnte");     
		
		int count = stakesList.Count;
		TemplateDetailResponse playStake = null; 
		for (int i = 0; i < count; i++) {
			playStake = stakesList[i];
			if (playStake.maxPlayer == numberOfPlayers 
			    && lastPlayedAnte < playStake.ante) {
				break;
			}
		}
		
		if (playStake != null) {

			AccountDetailResponse message = GameData.Instance.getSocketMessage<AccountDetailResponse>();
			long myChips = 0;
			if(message != null) {
				myChips = message.chipsStck;
			}
			
			return myChips >= playStake.minBuyin;
		}
		return false;
	}

	/// <summary>
	/// Returns early if that side's tween is already playing, so repeated calls don't stack tweens.
	/// Otherwise the glow fades from alpha 0 to opaque white in 0.5 s and yoyos forever, but only
	/// when the arrow is interactable and the next stake is affordable.
	/// </summary>
	private void startGlow(bool isRightGlow) {
		
		Image glowImage;
		Button arrow;
		
		if (isRightGlow) {
			if (rightGlowTween != null && rightGlowTween.IsPlaying()) {
				return;
			}
			arrow = rightArrow;
			glowImage = rightArrowGlow;
		} else {
			if (leftGlowTween != null && leftGlowTween.IsPlaying()) {
				return;
			}
			arrow = leftArrow;
			glowImage = leftArrowGlow;
		}
		
		bool isNextTablePlayable = canPlayNextStakeTable ();


		if (arrow.interactable && isNextTablePlayable) {
			
			GamePlayUtils.Instance.setAlpha(glowImage, 0);	
			
			Color endColor = new Color(1.0f,1.0f,1.0f,1.0f);
			if (isRightGlow) {
				rightGlowTween = DOTween.To(
					() => glowImage.color, 
					x => glowImage.color = x, 
					endColor, 0.5f
					).SetLoops(-1, LoopType.Yoyo);	
			}else {
				leftGlowTween =	DOTween.To(
					() => glowImage.color, 
					x => glowImage.color = x, 
					endColor, 0.5f
					).SetLoops(-1, LoopType.Yoyo);
			}
		}else {
			killGlow (isRightGlow);
		}
	}

	/// <summary>
	/// The alpha is zeroed even when no tween exists, so the glow image is hidden in every case.
	/// </summary>
	private void killGlow(bool isRightGlow) {
		
		Tween glowTween = rightGlowTween;
		Image glowImage = rightArrowGlow;
		if (!isRightGlow) {
			glowTween = leftGlowTween;
			glowImage = leftArrowGlow;
		}
		
		if (glowTween != null) {
			glowTween.Kill ();
		}
		GamePlayUtils.Instance.setAlpha(glowImage, 0);
	}

	/// <summary>
	/// The coroutine restarts on each enable, and the rename happens 0.5 s later.
	/// </summary>
	void OnEnable () {
		StartCoroutine (ChangeName ());
	}

	/// <summary>
	/// Reads buttonData after the wait; PlayNowButtons calls setButton right after activating a
	/// button, which is within that window.
	/// </summary>
	public IEnumerator ChangeName () {
		yield return new WaitForSeconds (0.5f);
		gameObject.name = buttonData.buttonName;
	}
	
	public void onAppResume(long pauseTime) {
		megaBonusTag.onAppResume(pauseTime);
	}
	
	/// <summary>
	/// Passing true also refreshes the tag's data after showing it.
	/// </summary>
	public void ShowMegaBonusTag(bool val){
		megaBonusTag.gameObject.SetActive(val);
		if (val) {
			megaBonusTag.setMegaBonusData ();
		}
	}

		public PlayButtonData getButtonData(){
			return buttonData;
		}
}

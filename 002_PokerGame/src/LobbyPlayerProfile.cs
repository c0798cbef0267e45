/*
 * Profile panel for the lobby screens. It shows the player's name, picture and balances. It reads
 * the latest cached server messages from GameData and feeds them to LabelTick counters, and the
 * current scene index decides which of the tokens, chips and hammers groups are visible. It also
 * drives the chips-to-tokens conversion animation: animateToken lifts the panel onto a popup layer
 * and tweens the tokens, resetChipsPosition puts everything back using positions saved in Awake,
 * and killConversionAnimation stops every running tween. The static Instance is valid only between
 * Awake and OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CommonLibrary;

public class LobbyPlayerProfile : MonoBehaviour
{
	[SerializeField]
	private Text playerName;
	
	[SerializeField]
	private Image playerImage;
	
	[SerializeField]
	private GameObject tokens;
	
	[SerializeField]
	private LabelTick tokenCount;
	
	[SerializeField]
	private GameObject hammers;
	
	[SerializeField]
	private LabelTick hammerCount;
	
	[SerializeField]
	private GameObject chips;
	
	[SerializeField]
	private Image chipImage;
	
	[SerializeField]
	private LabelTick chipCount;

	public Button backToLobby;

	[SerializeField]
    private GameObject backToLobby_tooltip;
	
	/// <summary>
	/// Tween handles are kept so that resetChipsPosition and killConversionAnimation can stop them
	/// before they finish.
	/// </summary>
	private Tween tokenJumpTween;
	private Tween chipJumpTween;

	private static LobbyPlayerProfile instance;

	/// <summary>
	/// These hold the balances from the previous update, so the next tick rolls from the old value
	/// to the new one. Both start at 0, so the first update counts up from zero.
	/// </summary>
	private long oldChipsAmt = 0;
	private long oldHammerCount = 0;
	
	/// <summary>
	/// Positions are captured in Awake, before any animation or updateChips moves the groups;
	/// resetChipsPosition restores them.
	/// </summary>
	private Vector2 chipPosition;
	private Vector2 tokenPosition;

	private Sequence tokenAnimSequence;
	
	void Awake()
	{
		instance = this;
		chipPosition = chips.transform.localPosition;
		tokenPosition = tokens.transform.localPosition;
	}
	
	public static LobbyPlayerProfile Instance
	{
		get
		{
			return instance;
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	void Start ()
	{
		RectTransform tempRect = (RectTransform)transform;
		Vector2 localPos = new Vector2 ();
		// Mirrors the header: adding half the width aligns the panel's left edge with
		// GameData.LEFT_END, and subtracting half the height aligns its top edge with TOP_END.
		localPos.x = GameData.LEFT_END + tempRect.rect.width * 0.5f;
		localPos.y = GameData.TOP_END - tempRect.rect.height * 0.5f;
		transform.localPosition = localPos;
		
		string name = string.Empty;
		// Names of 16 or more characters are cut to 14 characters plus "...". A 20-character name
		// shows its first 14 characters and the ellipsis, while a 15-character name is shown
		// whole.
		if (UserData.Instance.firstName.Length >= 16) {				
				name = UserData.Instance.firstName.Substring (0, 14);
				name += "...";
		} else {
				name = UserData.Instance.firstName;
		}
		playerName.text = name;
	}
	
	/// <summary>
	/// This runs on every enable, so the profile picture is requested again each time the panel
	/// becomes active.
	/// </summary>
	void OnEnable () {
		ImageDownloader.Instance.downloadMyFBProfilePic (playerImage);
	}

	/// <summary>
	/// Animates the counters from their previous values to the balances in the cached
	/// AccountDetailResponse. In the main lobby only the token counter ticks. In other scenes the
	/// chip and hammer counters both tick. Both paths share oldChipsAmt, so after a scene change
	/// the tick starts from whichever balance was last shown. Nothing happens if no account message
	/// is cached.
	/// </summary>
	public void updateChipsBonus()
	{
		CommonMessage.AccountDetailResponse CurrentChipsData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
		if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX) {
			if (CurrentChipsData != null) {
				// The start value is set before setTick so the roll begins at the old balance.
				// oldChipsAmt is then advanced so the next call starts from this one.
				tokenCount.setInitialValue(oldChipsAmt, true);
				long chipsAmt = CurrentChipsData.chipsStck;
				tokenCount.setTick(chipsAmt, true);	
				oldChipsAmt = chipsAmt;
				tokenCount.startTicking ();
			}
		} else 	if (CurrentChipsData != null) {
			chipCount.setInitialValue(this.oldChipsAmt, true);
			hammerCount.setInitialValue(this.oldHammerCount, true);
			
			var chipStack = CurrentChipsData.chipsStck;
			this.chipCount.setTick(chipStack, true, false);
			this.oldChipsAmt = chipStack;
			
			this.chipCount.startTicking();
			
			var forceTokens = CurrentChipsData.forceToken;
			this.hammerCount.setTick(forceTokens, true, false);
			this.oldHammerCount = forceTokens;
			this.hammerCount.startTicking();
			
			
		}
	}

	public GameObject getChipIcon()
	{
		return chipImage.gameObject;
	}

    /// <summary>
    /// This acts only for one specific application identifier, and only when the cached
    /// ChangeLobbyMessage names rummy. If no URUpgradeNUJ message is cached, the back button is
    /// hidden; otherwise the button shows outside the main lobby. In every other case the button
    /// keeps the state the caller gave it.
    /// </summary>
    public void URtoUCupgrade()
    {

			Debug.Log ("Dev2->> 6291513" + GameData.Instance.getSocketMessage<RummyMessage.URUpgradeNUJ>());
        if (Application.identifier.Equals("com.evsanor.ultimaterummy.playstore"))
        {

            CommonMessage.ChangeLobbyMessage changeLobbyNUJObj = GameData.Instance.getSocketMessage<CommonMessage.ChangeLobbyMessage>();
            RummyMessage.URUpgradeNUJ urUpgradeObj = GameData.Instance.getSocketMessage<RummyMessage.URUpgradeNUJ>();
            if (changeLobbyNUJObj != null && changeLobbyNUJObj.gid == GameConstants.GAME_NAME_RUMMY)
            {
                if (urUpgradeObj == null)
                {
                    this.backToLobby.gameObject.SetActive(false);
                }
                else
                {
                    this.backToLobby.gameObject.SetActive(BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX ? false : true);
                }
            }
        }
    }

	/// <summary>
	/// Chooses the visible groups and sets the counters' starting values for the current scene,
	/// without ticking. The order matters: the back button is first set by scene, and then
	/// URtoUCupgrade may override it. In the main lobby only tokens show. They are seeded from the
	/// account chip stack after a purchase, and from the lobby response's tokens otherwise.
	/// </summary>
	public void updateChips(bool onPurchase = false)
	{
        this.backToLobby.gameObject.SetActive(BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX ? false : true);

        URtoUCupgrade();

		if(BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX){

			tokens.SetActive(true);
			hammers.SetActive(false);
			chips.SetActive(false);

			CommonMessage.UCMainLobbyResponse ucMain = GameData.Instance.getSocketMessage<CommonMessage.UCMainLobbyResponse>();
			if (onPurchase)
			{
				CommonMessage.AccountDetailResponse accData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
				if (accData != null)
				{
					tokenCount.setInitialValue(accData.chipsStck, true);
				}
			}
			else if (ucMain != null )
			{
				tokenCount.setInitialValue(ucMain.tokens, true);
			}
		}
		else {
			// notUrDirect becomes false only for that application identifier when the cached
			// ChangeLobbyMessage names rummy, and it suppresses the token view below.
			bool notUrDirect = true;
			CommonMessage.ChangeLobbyMessage changeLobbyNUJObj = GameData.Instance.getSocketMessage<CommonMessage.ChangeLobbyMessage>();

            if (Application.identifier.Equals("com.evsanor.ultimaterummy.playstore") && changeLobbyNUJObj != null)
			{
            if (changeLobbyNUJObj.gid == GameConstants.GAME_NAME_RUMMY)
				{
					notUrDirect = false;
				}
			}
			Debug.LogError("notUrDirect "+notUrDirect);

			bool tokensShown = false;
            // Tokens replace chips in the teen patti selection, point rummy and poker lobbies, but
            // only while that lobby's stored conversion flag is unset. For example, in the poker
            // lobby with ConversionNUJUP false and notUrDirect true, the tokens show and the chips
            // hide.
            if (((BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX && !LocalStorageUtility.getBooleanValue("ConversionNUJUTP")) || (BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX && !LocalStorageUtility.getBooleanValue("ConversionNUJUR")) || (BaseController.Instance.currentSceneIndex == BaseController.GAME_POKERLOBBY_INDEX && !LocalStorageUtility.getBooleanValue("ConversionNUJUP"))))
				{
               
				if(notUrDirect){
					
					tokens.SetActive(true);
					CommonMessage.AccountDetailResponse tokenAccData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
					if (tokenAccData != null)
					{
						CommonMessage.ABFeatures abfeatures = GameData.Instance.getSocketMessage<CommonMessage.ABFeatures>();
						if (abfeatures != null)
						{
							// The token count is the chip stack divided by the ABFeatures exchange
							// rate, cast to long. For example, 5000 chips at a rate of 100 give 50
							// tokens.
							double tokenVal = tokenAccData.chipsStck / abfeatures.exchangeRate;
							tokenCount.setInitialValue((long)tokenVal, true);
						}
					}
					
					
					chips.SetActive(false);          
					// Tokens take the chips' current spot. The chips are moved again further down,
					// so the tokens keep the chips' earlier position.
					tokens.transform.localPosition = chips.transform.localPosition;
					
					Debug.LogError("notUrDirect 11");

					tokensShown = true;
				
				}
                }

			if (!tokensShown)
			{
				tokens.SetActive(false);
				chips.SetActive(true);

				Debug.LogError("notUrDirect 22");
			}
            bool isTeenpattiLobby = BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX;
            
            chipImage.sprite = UtilLayer.Instance.getChip(GameData.Instance.gameId);
            // Chips sit 10 units above the centre in the teen patti selection lobby and 10 below
            // it everywhere else. Hammers are shown only in that lobby.
            chips.transform.localPosition = new Vector2(0, (isTeenpattiLobby ? 1 : -1) * 10);
			
			hammers.SetActive(isTeenpattiLobby);
			
			// The chip and hammer counters are seeded even when the token view has hidden the
			// chips.
			CommonMessage.AccountDetailResponse accData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
			if (accData != null)
			{
				chipCount.setInitialValue(accData.chipsStck, true);
				hammerCount.setInitialValue(accData.forceToken, true);
			}
		}
	}

    /// <summary>
    /// Shows the tooltip only while the back button is active, only in one of the three game
    /// lobbies, and only when the BackToLobby_tooltip flag is unset. The flag is stored right away,
    /// so later calls do nothing for as long as the stored flag persists.
    /// </summary>
    private void showBackToLobbyTooltip()
    {
        if (!this.backToLobby.gameObject.activeSelf)
            return;

        if (BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX ||
            BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX ||
            BaseController.Instance.currentSceneIndex == BaseController.GAME_POKERLOBBY_INDEX)
        {
            if (!LocalStorageUtility.getBooleanValue("BackToLobby_tooltip"))
            {
                this.backToLobby_tooltip.gameObject.SetActive(BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX ? false : true);
                LocalStorageUtility.storeLocally("BackToLobby_tooltip", true);
            }
        }
    }
	
	/// <summary>
	/// A null, empty or "na" value leaves the current picture or name unchanged. Otherwise the
	/// image is fetched by name and assigned in the download callback, which can arrive after this
	/// method returns.
	/// </summary>
	public void setAvatar(string avatarImg, string avatarName)
	{
		if (avatarImg != null && avatarImg.Length > 0 && !avatarImg.Equals("na")) {
			
			ImageDownloader.Instance.loadImage("http://assets.cardgame.example/images/avatar/" +  avatarImg + ".png", delegate (Sprite sprite , string picURL) {
					playerImage.sprite = sprite;
				}, string.Empty);
			
		}
		
		if (avatarName != null && avatarName.Length > 0 && !avatarName.Equals("na"))
		{
			playerName.text = avatarName;
		}
	}
	
	public void backToLobbyClicked()
	{
		GamePlayUtils.playButtonClickSound();
		PopupLayer.Instance.enableBusyCursor = true;
		// Any game id other than teen patti, rummy or poker leaves GID at 0, and the main-lobby
		// request is then built with 0. The busy cursor is turned on before the request is sent.
		int GID = 0;
		switch (GameData.Instance.gameId)
		{
		case GameConstants.GAME_NAME_TEENPATTI:
			GID = GameConstants.GAME_NAME_TEENPATTI;
			break;
		case GameConstants.GAME_NAME_RUMMY:
			GID = GameConstants.GAME_NAME_RUMMY;
			break;
		case GameConstants.GAME_NAME_POKER:
			GID = GameConstants.GAME_NAME_POKER;
			break;
		}
		
		CommonMessage.UCMainLobbyRequest req = GameData.Instance.getUcMainLobbyRequest(GID);
		MessageHandler.Instance.sendMessage(req);
		StartCoroutine(LobbyParentController.Instance.ShowBtnShrinkAnim());
	}
	
	private void showLog(string msg)
	{
		ParentController.showLog(GetType().Name + " : " + msg);
	}
	
	/// <summary>
	/// Converts the tokens group's local position to world space through this panel's transform.
	/// </summary>
	public Vector2 getChipPosition()
	{
		return transform.TransformPoint(tokens.transform.localPosition);
	}
	
	/// <summary>
	/// GetChild(0) throws if the tokens group has no children; the first child is taken as the
	/// token graphic.
	/// </summary>
	public GameObject getToken()
	{
		return tokens.transform.GetChild(0).gameObject;	
	}
	
	/// <summary>
	/// Starts the conversion animation, except in the main lobby, where it returns at once. It
	/// resets positions, hides the back button and lifts the panel onto popup layer2. When both
	/// account and feature messages are cached, it shows the token count. After a 0.5-second delay
	/// the tokens move and scale to 1.6 over 0.5 seconds. On completion the tokens hide and the
	/// amount is handed to ConversionAnimPopup. If either message is missing, tokenVal stays 0.
	/// </summary>
	public void animateToken()
	{
		if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX) {
			return;
		}
		resetChipsPosition(false);
		backToLobby.gameObject.SetActive(false);
		transform.SetParent(PopupLayer.Instance.layer2);
		// A high sibling index places the panel after the layer's other children so it draws above
		// them.
		transform.SetSiblingIndex(100);
		double tokenVal = 0;
		// This is read after the reparent, so it is the panel's position in layer2's space.
		Vector2 originalPosition = transform.localPosition;
		CommonMessage.AccountDetailResponse accData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
		if (accData != null)
		{
			CommonMessage.ABFeatures abfeatures = GameData.Instance.getSocketMessage<CommonMessage.ABFeatures>();
			if (abfeatures != null)
			{
				tokenVal = accData.chipsStck / abfeatures.exchangeRate;
				tokenCount.setInitialValue((long) tokenVal, true);
				tokens.SetActive(true);
				if (BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX) {
					tokens.transform.localPosition = new Vector2(tokens.transform.localPosition.x,tokens.transform.localPosition.y + 25);
				}
			}
		}
		
		tokenAnimSequence = DOTween.Sequence()
				.Append(tokens.transform.DOLocalMove(new Vector2(-250 - originalPosition.x, -80- originalPosition.y), 0.5f));
		
		tokenJumpTween = tokenAnimSequence.Join(tokens.transform.DOScale(new Vector3(1.6f, 1.6f, 0), 0.5f))
			.SetDelay(0.5f)
			.OnComplete(delegate {
			tokens.SetActive(false);
			ConversionAnimPopup.Instance.goldChipCountObj.SetActive (true);
			// Amounts above 999,999,999 use the normalized short form; smaller amounts use the
			// localized full number.
			ConversionAnimPopup.Instance.tokensAmountFlying.text = ((long)tokenVal > 999999999L)?ConversionUtility.getNormalizedNumber((long)tokenVal,2,4):ConversionUtility.getLocalizedNumber((long)tokenVal,true);
			ConversionAnimPopup.Instance.scaleEqualTxt();
		});
		
		
	}
	
	/// <summary>
	/// Ticks the chip counter from 0 up to the account chip stack. Both cached messages are
	/// required, although only the account data supplies the value. The method does nothing in the
	/// main lobby.
	/// </summary>
	public void animateChip()
	{
		if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX) {
			return;
		}
		chips.SetActive(true);
		CommonMessage.AccountDetailResponse accData = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
		if (accData != null)
		{
			CommonMessage.ABFeatures abfeatures = GameData.Instance.getSocketMessage<CommonMessage.ABFeatures>();
			if (abfeatures != null)
			{
				chipCount.setInitialValue(0, true);
				chipCount.setTick(accData.chipsStck, true);
				chipCount.startTicking();
			}
		}

	}
	
	/// <summary>
	/// Lifts the panel onto popup layer2 at unit scale with the tokens visible, without starting
	/// any tween.
	/// </summary>
	public void enableTokensView()
	{
		transform.SetParent(PopupLayer.Instance.layer2);
		transform.SetSiblingIndex(100);
		transform.localScale = new Vector2(1, 1);
		tokens.SetActive(true);
	}

	/// <summary>
	/// Undoes animateToken. The controller restores the panel, and running tweens are killed
	/// without completing, so their OnComplete callbacks do not fire. The saved positions are then
	/// restored. The back button is shown, but URtoUCupgrade may hide it again before the optional
	/// tooltip check, and that check needs the button to be active.
	/// </summary>
	public void resetChipsPosition(bool showBackToLobbyTooltip)
	{
		LobbyParentController.Instance.resetPlayerProfilePosition();
		if (tokenJumpTween != null) {
			tokenJumpTween.Kill(false);
		}

		if (chipJumpTween != null) {
			chipJumpTween.Kill(false);
		}
		// A zero-length tween snaps the token scale back to 1. It is stored in tokenJumpTween so
		// the next reset or kill can stop it.
		tokenJumpTween = tokens.transform.DOScale(new Vector3(1, 1, 0), 0);
		chips.transform.localPosition = chipPosition;
		tokens.transform.localPosition = tokenPosition;
		tokens.SetActive(false);
		
		backToLobby.gameObject.SetActive(true);
        URtoUCupgrade();
        if (showBackToLobbyTooltip) {
            this.showBackToLobbyTooltip();
        }
	}
	
	/// <summary>
	/// Stops every tween this panel may have started, then asks the conversion popup to stop its
	/// own animation if the popup exists.
	/// </summary>
	public void killConversionAnimation()
	{
		if (tokenAnimSequence != null)
		{
			tokenAnimSequence.Kill(false);
		}
		
		if (tokenJumpTween != null)
		{
			tokenJumpTween.Kill(false);
		}
		
		if (chipJumpTween != null)
		{
			chipJumpTween.Kill(false);
		}
		
		if (ConversionAnimPopup.Instance != null)
		{
			ConversionAnimPopup.Instance.killConversionAnimation();
		}
	}
}

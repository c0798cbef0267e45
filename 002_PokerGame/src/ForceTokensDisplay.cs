/*
 * Manages the force-token UI: the total token count, the force sideshow button with its required
 * cost, and the popups tied to them. Each visible change is gated on
 * ActionCards.isForceTokensAbEnabled. Counts, limits and turn state arrive through the setters.
 * codeForForceSideShow uses them to choose between a confirmation popup, an immediate sideshow
 * request, recording a shortfall, or an out-of-tokens popup. doForceSideShow enforces the daily
 * limit, sends the TeenPatti game-play action and counts the attempt locally.
 */
using System;
using CommonMessage;
using UnityEngine;
using UnityEngine.UI;

public class ForceTokensDisplay : MonoBehaviour  {

	[SerializeField]
	private GameObject forceSideShowBut;

	[SerializeField]
	private GameObject totalFCountDisplay;

	public Text totalFCountLabel;

	public Text requiredForceTokensVal;


	[SerializeField]
	private GameObject forceSideShowToolTip;

	[SerializeField]
	private GameObject layoutHorizontal;

	private ForceCardUseConfirmPopup forceCardUseConfirmPopup;

	public GameObject gamePlayBottomBar;

	private readonly string CLASSNAME = "ForceTokensDisplay";

	private bool isForceSideShowBut;

	private int requiredForceTokens;

	private long availableForceTokens;

	private int maxForceShowsADay;

	private bool waitingSeeCardResponse = false;

	private int forceShowAttempt = 0;

	private int showConfirmPopupMaxCount = 0;

	private int showConfirmPopupMaxAttempts = 0;

	private int wantForceTokenType = 0;

	/// <summary>
	/// The token shortfall that codeForForceSideShow records when token sale is allowed.
	/// </summary>
	private int hammerMissCount = 0;

	private bool gotServerResponse = true;

	private bool isMyTurn;

	// Use this for initialization
	private void Start () {
		// Places the button row and the tooltip at fixed offsets from GameData's right and bottom
		// screen edges.
		layoutHorizontal.transform.localPosition = new Vector2 (GameData.RIGHT_END - 10, GameData.BOTTOM_END + 160);
		forceSideShowToolTip.transform.localPosition = new Vector2 (GameData.RIGHT_END - 326, GameData.BOTTOM_END + 285);
		initForceTokensDisplay ();
	}
		
	// Update is called once per frame
	private void Update () {
	}

	/// <summary>
	/// Hides the button, the count and the tooltip first. The last call shows the count again only
	/// when the feature check passes, because showTotalFCountDisplay returns early otherwise.
	/// </summary>
	public void initForceTokensDisplay () {
		initTotalFCountDisplay ();
		forceSideShowBut.SetActive (false);
		totalFCountDisplay.SetActive (false);
		forceSideShowToolTip.SetActive (false);
		showTotalFCountDisplay (ActionCards.Instance.isForceTokensAbEnabled ());
	}

	private void initTotalFCountDisplay () {
	}


	/// <summary>
	/// The tracking records turn state, token balance and button visibility. The table id is
	/// tableID_gameNumber, or empty when no TableInfo is stored.
	/// </summary>
	public void onTotalFCountDisplayClick () {
		AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
		ActionCards.Instance.showPopup("pTypeForceShow");

		TrackingData trackingObj = TrackingData.Instance;
		string tableID = string.Empty;
		TeenpattiMessage.TableInfo table = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>(); 
		if(table != null) {
			tableID = table.tableID + "_" + GameParentController.Instance.getGameNumber();
		}

		trackingObj.setSt1(tableID);
		trackingObj.setSt2(string.Empty + (isMyTurn ? 1 : 0));
		trackingObj.setSt3 (string.Empty + availableForceTokens);
		trackingObj.setName ("ForceCount");
		trackingObj.setValue(string.Empty + (isForceSideShowBut ? 1 : 0));
		TrackingUtility.getInstance().trackAction(trackingObj);
	}

	/// <summary>
	/// Only pTypeForceShow and pTypeForceCardUseConfirm act here; the other listed types and
	/// unknown ones do nothing. pTypeForceShow opens whatever toShow is.
	/// </summary>
	public void showPopup (string popupType, bool toShow, int reqType) {
		switch (popupType) {
		case "pTypeBonus":
			break;
		case "pTypeForceShow":
			showForceSideShowPopup(true);
			break;
		case "pTypeForceCardUseConfirm":
			showForceCardUseConfirmPopup(toShow);
			break;
		case "pTypeOutOfForceTokens":
			break;
		case "pTypeOutOfForceTokensFS":
			break;
		case "pTypeWantForceTokens":
			break;
		case "pTypeRunningLowTokens":
			break;

		}
	}

	private void showForceSideShowPopup (bool isVisible) {
		ForceShowPopup fShowPopup = PrefabInstantiator.Instance.getLoadedPrefab<ForceShowPopup>(PopupLayer.Instance.layer1);
		if (fShowPopup != null) {
			fShowPopup.setData(requiredForceTokens, availableForceTokens);
			fShowPopup.showPopup (0);
		}
	}

	/// <summary>
	/// Keeps the instance from the opening call so that a later hide request closes that same
	/// popup; a hide before any show does nothing.
	/// </summary>
	public void showForceCardUseConfirmPopup (bool isVisible) {
		if (isVisible) {
			forceCardUseConfirmPopup = PrefabInstantiator.Instance.getLoadedPrefab<ForceCardUseConfirmPopup>(PopupLayer.Instance.layer1);
			forceCardUseConfirmPopup.setData (requiredForceTokens, availableForceTokens);
			forceCardUseConfirmPopup.showPopup (0);
		} else if (forceCardUseConfirmPopup != null) {
			forceCardUseConfirmPopup.closePopup ();
		}
	}

	/// <summary>
	/// With enough tokens, the confirmation popup opens while the user's recorded attempts are
	/// below showConfirmPopupMaxAttempts, and the count is bumped each time; at the limit the
	/// sideshow is sent without asking. With too few tokens and ABFeatures stored, forceTokenSale
	/// records the shortfall (required 5 and available 2 stores 3); otherwise the out-of-tokens
	/// popup opens, and without ABFeatures nothing happens. The button is hidden in every case.
	/// </summary>
	public void codeForForceSideShow () {
		showLog("codeForForceSideShow : availableForceTokens = " + availableForceTokens + " : requiredForceTokens = " + requiredForceTokens);
		if (availableForceTokens >= requiredForceTokens) {
			showLog("codeForForceSideShow : ActionCards.Instance.getUserForceSideShowAttempts() = " + ActionCards.Instance.getUserForceSideShowAttempts() + " : showConfirmPopupMaxAttempts = " + showConfirmPopupMaxAttempts);
			if (ActionCards.Instance.getUserForceSideShowAttempts() < showConfirmPopupMaxAttempts) {
				ActionCards.Instance.showPopup("pTypeForceCardUseConfirm");
				ActionCards.Instance.updateUserForceSideShowAttempts ();
			} else {
				doForceSideShow();
			}
		} else {
			ABFeatures ab = GameData.Instance.getSocketMessage<ABFeatures>(); 
			if (ab != null) {
				bool allowHammerToken = ab.forceTokenSale;
				if (allowHammerToken) {
					setHammerMissCount((int)(requiredForceTokens - availableForceTokens));
				} else {
					ActionCards.Instance.showPopup("pTypeOutOfForceTokens");
				}
			}
		}

		TrackingData trackingObj = TrackingData.Instance;
		string tableID = string.Empty;
		TeenpattiMessage.TableInfo table = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>(); 
		if(table != null) {
			tableID = table.tableID + "_" + GameParentController.Instance.getGameNumber();
		}

		trackingObj.setSt1(tableID);
		trackingObj.setSt2(string.Empty);
		trackingObj.setSt3 (requiredForceTokens.ToString ());
		trackingObj.setName ("ForceSideshow");
		// This can be negative when tokens are short; for example, 2 - 5 gives -3.
		string balanceAfterUse = (availableForceTokens - requiredForceTokens).ToString ();
		trackingObj.setValue(balanceAfterUse);
		TrackingUtility.getInstance().trackAction(trackingObj);

		showForceSideShowButton (false);
	}

	/// <summary>
	/// Shows a toast once the local attempt count reaches maxForceShowsADay; with the default of 0,
	/// every call is blocked until setMaxForceShowsADay is called. Within this class, the counter
	/// changes only here after a send and through setForceShowAttempt.
	/// </summary>
	public void doForceSideShow () {
		if (getForceShowAttempt () >= maxForceShowsADay) {
			string msg = "Cannot use more than " + maxForceShowsADay + " times today.";
			gameObject.GetComponent<ToastMessageScript> ().showToastOnUiThread (msg); 
		} else {

			sendGamePlayMessage(TeenPattiGameData.ACTION_FORCE_SIDESHOW);

			setForceShowAttempt (getForceShowAttempt () + 1);
		}
	}

	/// <summary>
	/// receiverID stays -1 when no TeenPatti TableInfo is stored.
	/// </summary>
	public void sendGamePlayMessage (int actionType) {
		long receiverID = -1;
		TeenpattiMessage.TableInfo table = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>(); 
		if(table != null) {
			receiverID = table.receiverID;
		}
		long betAmount = getBetAmount ();
		TeenpattiMessage.GamePlayMessage message = new TeenpattiMessage.GamePlayMessage ();
		message.receiverID = receiverID;
		message.actionType = actionType;
		message.betAmount = betAmount;
		showLog("receiverID = " + receiverID + " : actionType = " + actionType + " : betAmount = " + betAmount);
		MessageHandler.Instance.sendMessage (message);
	}

	/// <summary>
	/// Uses the bottom bar's betted amount, and if that is 0 falls back to the first entry of the
	/// current turn's betAmounts. Returns 0 when the bar, its component or the turn is missing.
	/// </summary>
	private long getBetAmount () {
		long bettedAmount = 0;
		if (gamePlayBottomBar != null) {
			BottomBarGamePlayButtons bottomBar = gamePlayBottomBar.GetComponent<BottomBarGamePlayButtons> ();
			if (bottomBar != null) {
				bettedAmount = bottomBar.getBettedAmount ();
				if (bettedAmount == 0) {
					TeenpattiMessage.GamePlayTurn gamePlayTurn = bottomBar.getGamePlayTurn ();
					if (gamePlayTurn != null) {
						bettedAmount = gamePlayTurn.betAmounts[0];
					}
				}
			}
		}
		return bettedAmount;
	}

	/// <summary>
	/// Colours the required count yellow when the balance is below it and white otherwise; with 3
	/// available and a count of 5 it turns yellow. Values above 9999 use ConversionUtility's
	/// normalised format instead of plain digits.
	/// </summary>
	public void updateRequiredForceTokens (int count) {
		if (!ActionCards.Instance.isForceTokensAbEnabled()) {
			return;
		}
		Color color = Color.white;
		if (availableForceTokens < count) {
			color = Color.yellow;
		}
		showLog("requiredForceTokensVal = " + requiredForceTokensVal + " : count = " + count);
		if (requiredForceTokensVal != null) {
			requiredForceTokensVal.color = color;
			string countStr = string.Empty + count;
            if (count > 9999)
            {
				countStr = ConversionUtility.getNormalizedNumber (count, 1, 3, true);
			}
			requiredForceTokensVal.text = countStr;
		}
	}

	public void showTotalFCountDisplay (bool toShow) {
		showLog("showTotalFCountDisplay : toShow = " + toShow + " : ActionCards.Instance.isForceTokensAbEnabled() = " + ActionCards.Instance.isForceTokensAbEnabled());
		if (!ActionCards.Instance.isForceTokensAbEnabled()) {
			return;
		}
		totalFCountDisplay.SetActive (toShow);
	}

	public void updateForceTokenCount (long count) {
		if (!ActionCards.Instance.isForceTokensAbEnabled()) {
			return;
		}
		// Plain digits up to 999; larger balances use the normalised format, a lower threshold
		// than the one for the required count.
		string countStr = count > 999 ? ConversionUtility.getNormalizedNumber (count, 1, 3) : string.Empty + count;
		if (totalFCountLabel != null) {
			totalFCountLabel.text = countStr;
		}
	}

	/// <summary>
	/// Refreshes the cost label each time the button is shown so its colour matches the current
	/// balance; isForceSideShowBut mirrors the visibility for tracking. When the feature check
	/// fails, neither the button nor the flag changes.
	/// </summary>
	public void showForceSideShowButton (bool toShow) {
		showLog("showForceSideShowButton : toShow = " + toShow + " : ActionCards.Instance.isForceTokensAbEnabled() = " + ActionCards.Instance.isForceTokensAbEnabled() + " : requiredForceTokens = " + requiredForceTokens);
		if (!ActionCards.Instance.isForceTokensAbEnabled()) {
			return;
		}
		forceSideShowBut.SetActive (toShow);
		if (toShow) {
			updateRequiredForceTokens(requiredForceTokens);
		}
		isForceSideShowBut = toShow;
	}

	public int getRequiredForceTokens () {
		return requiredForceTokens;
	}

	/// <summary>
	/// A later balance change does not recolour this label until this method or
	/// showForceSideShowButton(true) runs again.
	/// </summary>
	public void setRequiredForceTokens (int requiredForceTokens) {
		this.requiredForceTokens = requiredForceTokens;
		updateRequiredForceTokens (this.requiredForceTokens);
	}

	public long getAvailableForceTokens () {
		return availableForceTokens;
	}

	public void setAvailableForceTokens (long availableForceTokens) {
		this.availableForceTokens = availableForceTokens;
		updateForceTokenCount (this.availableForceTokens);
	}

	public int getMaxForceShowsADay () {
		return maxForceShowsADay;
	}

	public void setMaxForceShowsADay (int maxForceShowsADay) {
		this.maxForceShowsADay = maxForceShowsADay;
	}

	public void setWaitingSeeCardResponse (bool waitingSeeCardResponse) {
		this.waitingSeeCardResponse = waitingSeeCardResponse;
	}

	public void gotBottomBarServerResponse (bool gotServerResponse) {
		this.gotServerResponse = gotServerResponse;
	}

	public int getForceShowAttempt () {
		return forceShowAttempt;
	}

	public void setForceShowAttempt (int forceShowAttempt) {
		this.forceShowAttempt = forceShowAttempt;
	}

	public int getShowConfirmPopupMaxCount () {
		return showConfirmPopupMaxCount;
	}

	public void setShowConfirmPopupMaxCount (int showConfirmPopupMaxCount) {
		this.showConfirmPopupMaxCount = showConfirmPopupMaxCount;
	}

	public int getShowConfirmPopupMaxAttempts () {
		return showConfirmPopupMaxAttempts;
	}

	public void setShowConfirmPopupMaxAttempts (int showConfirmPopupMaxAttempts) {
		this.showConfirmPopupMaxAttempts = showConfirmPopupMaxAttempts;
	}

	public int getWantForceTokenType () {
		return wantForceTokenType;
	}

	public void setWantForceTokenType(int wantForceTokenType) {
		this.wantForceTokenType = wantForceTokenType;
	}

	public int getHammerMissCount () {
		return hammerMissCount;
	}

	public void setHammerMissCount (int hammerMissCount) {
		this.hammerMissCount = hammerMissCount;
	}

	public void setTurnFlag (bool myTurn) {
		isMyTurn = myTurn;
	}
		
	private void showLog (string msg) {
		ParentController.showLog(DateTime.Now.ToString (@"h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
	}

}

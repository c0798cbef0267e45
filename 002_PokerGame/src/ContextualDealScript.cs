/*
 * Shows a purchasable deal: setData stores the deal message, loads its header and message images,
 * fills the popup's badge, chip and price texts, positions and shows the deal button, and prepares
 * the store product. Unless isHidePopup is set, the popup opens at once. The deal button reopens
 * it later. Opens, reopens, closes and buy clicks each fill the shared TrackingData.Instance and
 * send it through TrackingUtility. closeTracking and buyButtonClick read dealContextmsg without a
 * null check, so setData must have run first.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary;

public class ContextualDealScript : MonoBehaviour
{
	public ContextualDealPopup popup;
	public Button dealBtn;
	[SerializeField]
	Image chipImage;
	public bool isHidePopup = false;
	CommonMessage.DealContextConfig dealContextmsg;

	/// <summary>
	/// Any exception from the chip lookup is swallowed, so the image keeps whatever sprite it
	/// already had.
	/// </summary>
	void OnEnable()
	{
		try
		{
			chipImage.sprite = UtilLayer.Instance.getChip(GameData.Instance.gameId);
		}
		catch
		{

		}
	}
	/// <summary>
	/// The image name gets a scene prefix: "L_" in the point rummy lobby, "GT_" in the rummy game,
	/// none elsewhere. For example, a header "abc" in the lobby loads CONTEXTUALDEAL_IMAGE_URL +
	/// "L_abc_en.png". Both downloads run as coroutines, so the texts below are set before the
	/// images arrive.
	/// </summary>
	public void setData(CommonMessage.DealContextConfig dealContextmsg)
	{
		this.dealContextmsg = dealContextmsg;
		if (BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX)
		{
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + "L_" + dealContextmsg.header + getImagePostFix(), this.popup.header);
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + "L_" + dealContextmsg.message + getImagePostFix(), this.popup.topline);
		}
		else if (BaseController.Instance.currentSceneIndex == BaseController.GAME_RUMMY_INDEX)
		{
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + "GT_" + dealContextmsg.header + getImagePostFix(), this.popup.header);
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + "GT_" + dealContextmsg.message + getImagePostFix(), this.popup.topline);
		}
		else
		{
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + dealContextmsg.header + getImagePostFix(), this.popup.header);
			downloadAndSetImage(GamePlayConstants.CONTEXTUALDEAL_IMAGE_URL + dealContextmsg.message + getImagePostFix(), this.popup.topline);
		}
		// A badge of exactly "0" (compared ignoring case) hides the tag. Any other value is shown
		// with a plus sign, e.g. "25" becomes "+25".
		if (string.Equals(dealContextmsg.badgeMessage, "0", StringComparison.OrdinalIgnoreCase))
		{
			popup.tag.gameObject.SetActive(false);
		}
		else
		{
			popup.tag.gameObject.SetActive(true);
			popup.percenttext.text = "+" + dealContextmsg.badgeMessage;
		}
		long chips = dealContextmsg.chips;
		this.popup.totalchipstext.text = ConversionUtility.getLocalizedNumber(chips);
		// Rummy shows offerPrice, while other games show price.
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY)
		{
			this.popup.amounttext.text = "Rs." + ConversionUtility.getLocalizedNumber(dealContextmsg.offerPrice);
		}
		else
		{
			this.popup.amounttext.text = "Rs." + ConversionUtility.getLocalizedNumber(dealContextmsg.price);
		}
		openTracking(false);
		// Only rummy moves the deal button. In the point rummy lobby its bottom edge sits 15 units
		// above BOTTOM_END, so a 100-high button is centred at BOTTOM_END + 65. Elsewhere its top
		// edge sits 15 units below TOP_END.
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY)
		{
			Vector2 pos = new Vector2();

			if (BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX)
			{
				pos.x = 280;
				pos.y = GameData.BOTTOM_END + dealBtn.transform.GetComponent<RectTransform>().rect.height * 0.5f + 15;
			}
			else
			{
				pos.x = 120;
				pos.y = GameData.TOP_END - dealBtn.transform.GetComponent<RectTransform>().rect.height * 0.5f - 15;
			}
			dealBtn.transform.localPosition = pos;
		}
		// isHidePopup is a one-shot flag: it suppresses the automatic popup for this call only and
		// is cleared, so the next setData shows the popup again.
		if (isHidePopup)
		{
			isHidePopup = false;
		}
		else
		{
			// The value is divided by 1000, so an autoCloser of 5000 is passed as 5.
			popup.showPopup(dealContextmsg.autoCloser / 1000);
		}
		// The button becomes the popup's open/close point and is shown even when the popup was
		// suppressed, so the deal can still be opened by hand.
		popup.openClosePoint = dealBtn.gameObject;
		dealBtn.gameObject.SetActive(true);
		int prodId = dealContextmsg.prodId;
		PaymentUtils.Instance.initializeStorePurchasingSingle(prodId);
	}

	/// <summary>
	/// isBtnClick picks the event name: "ReopenDeal" for a button click. Otherwise it is
	/// "DealLobby" in the three lobby scenes and "DealGame" in the three game scenes, and in any
	/// other scene no name is set here. St3 carries the product id only for automatic opens.
	/// </summary>
	void openTracking(bool isBtnClick)
	{
		TrackingData trackingData = TrackingData.Instance;
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY)
		{
            trackingData.setSt1(LocalStorageUtility.getIntValue("contextDealNumber") + string.Empty);
            trackingData.setSt2(RummyGameUtils.Instance.getLastPlayedStake() + string.Empty);
		}
		else if (GameData.Instance.gameId == GameConstants.GAME_NAME_TEENPATTI)
		{
			trackingData.setSt2(TeenPattiGameData.Instance.TemplateId + string.Empty);
		}
		else if (GameData.Instance.gameId == GameConstants.GAME_NAME_POKER)
		{
			trackingData.setSt2(PokerGameData.Instance.TemplateId + string.Empty);
		}
		if (dealContextmsg != null)
		{
			trackingData.setValue(dealContextmsg.dealId + string.Empty);
		}
		if (!isBtnClick)
		{
			if (dealContextmsg != null)
			{
				trackingData.setSt3(dealContextmsg.prodId + string.Empty);
			}
			if (BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_POKERLOBBY_INDEX)
			{
				trackingData.setName("DealLobby");
			}
			if (BaseController.Instance.currentSceneIndex == BaseController.GAME_RUMMY_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTI_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_POKER_INDEX)
			{
				trackingData.setName("DealGame");
			}
		}
		else
		{
			trackingData.setName("ReopenDeal");
		}
		TrackingUtility.getInstance().trackAction(trackingData);
	}

	/// <summary>
	/// closeType is sent as St3 under the event name "DealMinimized".
	/// </summary>
	public void closeTracking(string closeType)
	{
		TrackingData trackingData = TrackingData.Instance;
		if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY)
		{
            trackingData.setSt1(LocalStorageUtility.getIntValue("contextDealNumber") + string.Empty);
            trackingData.setSt2(RummyGameUtils.Instance.getLastPlayedStake() + string.Empty);
		}
		else if (GameData.Instance.gameId == GameConstants.GAME_NAME_TEENPATTI)
		{
			trackingData.setSt2(TeenPattiGameData.Instance.TemplateId + string.Empty);
		}
		else if (GameData.Instance.gameId == GameConstants.GAME_NAME_POKER)
		{
			trackingData.setSt2(PokerGameData.Instance.TemplateId + string.Empty);
		}
		trackingData.setSt3(closeType + string.Empty);
		trackingData.setName("DealMinimized");
		trackingData.setValue(dealContextmsg.dealId + string.Empty);
		TrackingUtility.getInstance().trackAction(trackingData);
	}

	/// <summary>
	/// The payment request is sent before tracking. St1 and St2 come from the rummy sources
	/// whatever game is active.
	/// </summary>
	public void buyButtonClick()
	{
		GamePlayUtils.playButtonClickSound();
		int prodId = dealContextmsg.prodId;
		PaymentUtils.Instance.sendPaymentInitRequest(prodId, false);
		TrackingData trackingData = TrackingData.Instance;
        trackingData.setSt1(LocalStorageUtility.getIntValue("contextDealNumber") + string.Empty);
        trackingData.setSt2(RummyGameUtils.Instance.getLastPlayedStake() + string.Empty);
		trackingData.setSt3(prodId + string.Empty);
		trackingData.setName("ClickedBuy");
		trackingData.setValue(dealContextmsg.dealId + string.Empty);
		TrackingUtility.getInstance().trackAction(trackingData);
	}

	public void dealButtonClick()
	{
		openTracking(true);
		GamePlayUtils.playButtonClickSound();
		popup.openClosePoint = dealBtn.gameObject;
		// A zero argument reopens the popup, unlike setData, which passes the deal's autoCloser
		// value.
		popup.showPopup(0f);
	}
	private string getImagePostFix()
	{
		// The suffix is always "_en.png".
		string lang = "_en";
		return lang + ".png";
	}

	public void downloadAndSetImage(string imageURL, Image image)
	{
		StartCoroutine(loadImage(imageURL, image));
	}

	/// <summary>
	/// A null or empty URL ends the coroutine without a request. On a download error the image is
	/// left unchanged. On success the sprite covers the whole texture with a bottom-left pivot, and
	/// SetNativeSize resizes the image to the texture's pixel size.
	/// </summary>
	public IEnumerator loadImage(string imageURL, Image image)
	{
		if (imageURL == null || imageURL.Length == 0)
		{
			yield break;
		}
		var www = new WWW(imageURL);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Texture2D texture = www.texture;
			Sprite sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0,0));
			image.sprite = sprite;
			image.SetNativeSize();
		}
	}
}

/*
 * Popup confirming a purchase. It shows the bought chip amount and, when there is one, an offer
 * amount joined by a plus sign, with chip icons for the selected game. Start sets the icons and
 * wires the OK button to close the popup. setChipValue fills the texts and sets the icons again,
 * so they match the game selected at the time the amounts arrive.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ServerCommunication.ThreadPool;
using CommonMessage;

public class PaymentSuccessPopupScript : BasePopup
{
	#region public fields
	[SerializeField]
	private GameObject okBut;
	#endregion
	[SerializeField]
	Text chipValueTxt;
	[SerializeField]
	Text offerChipsTxt;
	[SerializeField]
	GameObject offerChipsGroup;
	[SerializeField]
	GameObject plusSymbol;
	[SerializeField]
	Image chipImg1;
	[SerializeField]
	Image chipImg2;
	#region private fields
	private readonly string CLASSNAME = "PaymentSuccessPopupScript";
	#endregion
	#region Monobehaviour methods

	// Use this for initialization
	public void Start()
	{
		chipImg1.sprite = UtilLayer.Instance.getPaymentChip (GameData.Instance.selectedGameId);
		chipImg2.sprite = UtilLayer.Instance.getPaymentChip (GameData.Instance.selectedGameId);
		if(okBut != null)
		{
			Button but = okBut.GetComponent<Button> ();
			if (but != null) 
			{
				but.onClick.AddListener(() => {
					onUserAction(okBut.name);
				});
			}
		}
    }
	#endregion

	#region Private methods
	private void onUserAction(string buttonId)
	{
		showLog("onUserAction : buttonId = " + buttonId);
		GamePlayUtils.playButtonClickSound();
        base.gameObject.SetActive(false);
    }
    public void setChipValue(long chipVal,long offerChips)
	{
		showLog ("setChipValue : chipVal = " + chipVal + " : chipValueTxt = " + chipValueTxt + " : offerChips = " + offerChips);
		
		if (chipValueTxt != null) 
		{
			// Amounts above 9,999,999 go through getNormalizedNumber with arguments 2 and 4;
			// smaller ones, such as 5000, are shown as a localized full number.
			string chipAmt = (chipVal > 9999999) ? ConversionUtility.getNormalizedNumber (chipVal, 2, 4) : ConversionUtility.getLocalizedNumber (chipVal, true);
			chipValueTxt.text = chipAmt;
		}
		// The offer group and plus sign are toggled only when offerChipsTxt is assigned.
		if (offerChipsTxt != null) 
		{
			bool isOfferActive = false;
			// A zero or negative offer hides both the group and the plus sign, and the offer text
			// keeps its previous value.
			if (offerChips > 0) 
			{
				string offerAmt = (offerChips > 9999999) ? ConversionUtility.getNormalizedNumber (offerChips, 2, 4) : ConversionUtility.getLocalizedNumber (offerChips, true);
				offerChipsTxt.text = offerAmt;
				isOfferActive = true;
			} 
			else 
			{
				isOfferActive = false;
			}
			offerChipsGroup.SetActive (isOfferActive);
			plusSymbol.SetActive (isOfferActive);
		}
		chipImg1.sprite = UtilLayer.Instance.getPaymentChip (GameData.Instance.selectedGameId);
		chipImg2.sprite = UtilLayer.Instance.getPaymentChip (GameData.Instance.selectedGameId);
	}
	private void showLog(string msg)
	{
		ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
	}
	#endregion
}

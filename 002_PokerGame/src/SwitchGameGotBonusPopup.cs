/*
 * Shows the bonus received after switching games: setData formats the reward, picks a header for
 * the current game and swaps every chip image to that game's chip, and closing the popup sends a
 * SwitchBonusCollected tracking event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchGameGotBonusPopup  : BasePopup {
	public Image[] chipArray;

	public Text chipAmount;
	public void setGameSpecificChip() {
		for (int ii = 0, len = chipArray.Length; ii < len; ii++) {
			chipArray[ii].sprite = UtilLayer.Instance.getChip (GameData.Instance.gameId);
		}
	}

	public void setData(long reward,string popupTxt) {
		// Rewards above 9999999 use the short normalized form, so 10000000 goes to
		// getNormalizedNumber while 9999999 is shown in full localized form.
		chipAmount.text = reward>9999999? ConversionUtility.getNormalizedNumber (reward,2,4):ConversionUtility.getLocalizedNumber (reward,true);

		// A game id that matches none of the three checks keeps the plain Bonus header.
		string finalTxt = "Bonus";
		if(GameData.Instance.gameId==GameConstants.GAME_NAME_TEENPATTI){
			finalTxt = "Teenpatti Bonus";
		}else if(GameData.Instance.gameId==GameConstants.GAME_NAME_POKER){
			finalTxt = "Poker Bonus";
		}else if(GameData.Instance.gameId==GameConstants.GAME_NAME_RUMMY){
			finalTxt = "Rummy Bonus";
		}
		setHeaderText = finalTxt;
		setGameSpecificChip ();
	}

	protected override void popupClosed(CloseType closeType){
		base.popupClosed (closeType);
		TrackingData tckData = TrackingData.Instance;
		tckData.setSt1 ("SwitchPopUp");
		tckData.setSt2 (""+GameData.Instance.currTemplateID);
		tckData.setSt3 (""+GamePlayUtils.Instance.getTrackGameID ());
		tckData.setName ("SwitchBonusCollected");

		CommonMessage.AccountDetailResponse accountResponse = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse> ();
		if(accountResponse != null)
		{
			tckData.setValue (""+accountResponse.chipsStck);
		}
		TrackingUtility.getInstance ().trackAction (tckData);
	}
}

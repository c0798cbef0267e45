/*
 * Fills the in-game switch popup from SwitchPopUpResponseCommon: setSwitchPopResData sizes the
 * popup to the option count, sets header and content, hides all three option slots, logs
 * SwitchMaximized and then fills one slot per option through showSwitchOption. Each slot gets
 * sprites, texts and chip images keyed by the target game, and hides its limit or bonus parts when
 * those values are zero. Closing logs SwitchMinimized as Manual or Auto.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchPopupScript : BasePopup {

	public SwitchGameBtnScript[] switchGameObj;
	public Sprite[] bgImgSprite;
	public Sprite[] bgSpriteTxt;
	public Text contentTxt;
	public RectTransform ThisRectTransform;
	/// <summary>
	/// SetAsFirstSibling moves the popup to the first place among its parent's children, so Unity
	/// UI draws it behind its siblings.
	/// </summary>
	public void MakePopupBehindOfAll(){
		ThisRectTransform.SetAsFirstSibling ();
	}
	public void setSwitchPopResData(){
		SwitchPopUpResponseCommon switchPopupResponse = SwitchPopUpResponseCommon.Instance;
		int listSize = switchPopupResponse.availableSwitchOPtion.Count;

		// Height grows by 166 per option on a 166 base, so two options give 460 by 498.
		Vector2 resizedHeight=new Vector2(460, 166 + 166*listSize);

		resizePopup=resizedHeight;
		setHeaderText = switchPopupResponse.header;
		contentTxt.text = switchPopupResponse.content;
		// All three slots are hidden first so slots left over from an earlier, longer list do not
		// stay visible.
		for(int ii=0;ii<3; ii++) {
			switchGameObj[ii].gameObject.SetActive(false);
		}
		trackSwitchPopupMax ();
		for(int ii=0;ii<switchPopupResponse.availableSwitchOPtion.Count; ii++) {
			showSwitchOption (ii,switchPopupResponse.availableSwitchOPtion[ii].targetGid-1,switchPopupResponse.availableSwitchOPtion[ii].target,
				switchPopupResponse.availableSwitchOPtion[ii].targetGameLimit,switchPopupResponse.availableSwitchOPtion[ii].reward);
		}

	}
	/// <summary>
	/// targetGid arrives already reduced by one and indexes bgImgSprite and bgSpriteTxt directly.
	/// </summary>
	private void showSwitchOption(int i,int targetGid,string target, long targetGameLim, long reward){
		switchGameObj[i].gameObject.SetActive(true);
		switchGameObj[i].buttonBgImg.image.overrideSprite=bgImgSprite[targetGid];
		switchGameObj[i].buttonTextImg.sprite=bgSpriteTxt[targetGid];
		switchGameObj[i].buttonTextImg.SetNativeSize();
		switchGameObj[i].buttonTextImg.transform.localPosition=new Vector2(20,switchGameObj[i].buttonTextImg.transform.localPosition.y);
		// targetGid is 0-based here, so it is taken back to the 1-based game id first.
		if(targetGid+1==GameConstants.GAME_NAME_TEENPATTI){
			switchGameObj[i].buttonTextImg.transform.localPosition=new Vector2(switchGameObj[i].buttonTextImg.transform.localPosition.x+25,switchGameObj[i].buttonTextImg.transform.localPosition.y);
		}
		switchGameObj[i].tableType.text=target;
		// Limits above 99999 switch to the normalized form, so 100000 is shortened while 99999 is
		// shown in full; the bonus below uses the same cut.
		switchGameObj[i].gameChips.text = targetGameLim>99999? ConversionUtility.getNormalizedNumber (targetGameLim,2,4):ConversionUtility.getLocalizedNumber (targetGameLim,true);
		switchGameObj[i].bonusTxt.text = reward>99999? ConversionUtility.getNormalizedNumber (reward,2,4):ConversionUtility.getLocalizedNumber (reward,true);
		switchGameObj[i].SetData(i);
		switchGameObj[i].bonuschipsImg.sprite=UtilLayer.Instance.getChip(targetGid+1);
		switchGameObj[i].gameChipsImg.sprite=UtilLayer.Instance.getChip(targetGid+1);
		switchGameObj[i].gameChips.gameObject.SetActive(true);
		switchGameObj[i].gameChipsImg.gameObject.SetActive(true);
		switchGameObj[i].bonusTag.SetActive(true);

		// Each slot is first made fully visible and then trimmed, so a reused slot never keeps
		// parts hidden for an earlier option.
		if(targetGameLim==0){
			switchGameObj[i].gameChips.gameObject.SetActive(false);
			switchGameObj[i].gameChipsImg.gameObject.SetActive(false);
		}

		if(reward==0){
			switchGameObj[i].bonusTag.SetActive(false);
		}


	}






	private void trackSwitchPopupMax ()
	{
		TrackingData tckData = TrackingData.Instance;
		tckData.setSt1 ("SwitchPopUp");
		tckData.setSt3 (""+GamePlayUtils.Instance.getTrackGameID ());
		tckData.setName ("SwitchMaximized");
		CommonMessage.AccountDetailResponse accountResponse = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse> ();
		if(accountResponse != null)
		{
			tckData.setValue (""+accountResponse.chipsStck);
		}
		TrackingUtility.getInstance ().trackAction (tckData);
	}

	/// <summary>
	/// Tracking runs after the base close; only a close by the user counts as Manual, every other
	/// close type as Auto.
	/// </summary>
	protected override void popupClosed(CloseType closeType){
		base.popupClosed (closeType);

		TrackingData tckData = TrackingData.Instance;

		tckData.setSt1 ("SwitchPopUp");
		if (closeType == CloseType.BYUSER) {
			tckData.setSt2 ("Manual");
		} else {
			tckData.setSt2 ("Auto");
		}
		tckData.setSt3 (""+GamePlayUtils.Instance.getTrackGameID ());
		tckData.setName ("SwitchMinimized");
		CommonMessage.AccountDetailResponse accountResponse = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse> ();
		if(accountResponse != null)
		{
			tckData.setValue (""+accountResponse.chipsStck);
		}
		TrackingUtility.getInstance ().trackAction (tckData);
	}

	public void HidepopupExternal_tracking(){
		TrackingData tckData = TrackingData.Instance;

		tckData.setSt1 ("SwitchPopUp");
		
		tckData.setSt2 ("Auto");
		
		tckData.setSt3 (""+GamePlayUtils.Instance.getTrackGameID ());
		tckData.setName ("SwitchMinimized");


	}

}

/*
 * Fills the lobby switch popup from SwitchPopUpResponseCommon in the same way: header and content
 * are set, the three SwitchLobbyBtnScript slots are hidden, SwitchMaximized is logged, and each
 * option fills one slot with its background, game name, batch text, bonus, limit and chip images.
 * Slots hide their limit group or bonus object when those values are zero, and closing logs
 * SwitchMinimized.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwithLobbyPopupScript : BasePopup {
	public SwitchLobbyBtnScript[] switchLobbyObj;
	public Sprite[] bgImgSprite;
	public Text popupTitle;
	/// <summary>
	/// Indexed by targetGid after its reduction by one, in the same order as the button script's
	/// names.
	/// </summary>
	string[] gameName = new string[3]{"TEEN PATTI","RUMMY","POKER"};

	public  void Start(){

	}

	public void setSwitchPopResData(){
		
		SwitchPopUpResponseCommon switchPopupResponse = SwitchPopUpResponseCommon.Instance;
		
		setHeaderText = switchPopupResponse.header;
		popupTitle.text = switchPopupResponse.content;

		for(int ii=0;ii<3; ii++) {
			switchLobbyObj[ii].gameObject.SetActive(false);
		}
		trackSwitchPopupMax ();
		// The index ii becomes the slot's item index, which the button later uses to pick its
		// option on click.
		for(int ii=0;ii<switchPopupResponse.availableSwitchOPtion.Count; ii++) {
			showSwitchOption (ii,switchPopupResponse.availableSwitchOPtion[ii].targetGid-1,switchPopupResponse.availableSwitchOPtion[ii].target,
			                  switchPopupResponse.availableSwitchOPtion[ii].targetGameLimit,switchPopupResponse.availableSwitchOPtion[ii].reward);

		}
	
	}
	/// <summary>
	/// targetGid is zero-based here and is raised by one again for getChip.
	/// </summary>
	private void showSwitchOption(int i,int targetGid,string target, long targetGameLim, long reward){
		switchLobbyObj[i].gameObject.SetActive(true);
		switchLobbyObj[i].bgBtn.image.overrideSprite=bgImgSprite[targetGid];
		switchLobbyObj[i].gameName.text = gameName[targetGid];
		switchLobbyObj[i].batchText.text=target;
		switchLobbyObj[i].bonusText.text = reward>99999? ConversionUtility.getNormalizedNumber (reward,2,4):ConversionUtility.getLocalizedNumber (reward,true);
		switchLobbyObj[i].SetData(i);
		switchLobbyObj[i].gameText.text = targetGameLim>99999?ConversionUtility.getNormalizedNumber (targetGameLim,2,4):ConversionUtility.getLocalizedNumber (targetGameLim,true);
		switchLobbyObj[i].gameChips.sprite=UtilLayer.Instance.getChip(targetGid+1);
		switchLobbyObj[i].gameImg.sprite=UtilLayer.Instance.getChip(targetGid+1);
		// The limit text's parent is the toggled object, so its whole group appears or disappears
		// together; both groups are shown before the zero checks so reused slots start visible.
		switchLobbyObj[i].gameText.gameObject.transform.parent.gameObject.SetActive (true);
		switchLobbyObj[i].bounsObj.gameObject.SetActive (true);
		if (targetGameLim == 0) {
			switchLobbyObj[i].gameText.gameObject.transform.parent.gameObject.SetActive (false);
		}
		
		if (reward == 0) {
			switchLobbyObj[i].bounsObj.gameObject.SetActive (false);
		}
		
		
	}

	/// <summary>
	/// Sends SwitchMaximized before any slot is filled, with the chip stack added only when an
	/// account response exists.
	/// </summary>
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

}

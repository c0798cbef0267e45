/*
 * Drives one game button in the lobby switch list: the popup stores the button's slot index, and a
 * click records the switch in GameData, sends a TappedSwitch tracking event, starts the chosen
 * game and hides the switch and rate-us popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchLobbyBtnScript : MonoBehaviour {
	/// <summary>
	/// Indexed by target game id minus one, so id 1 gives TEEN PATTI, 2 gives RUMMY and 3 gives
	/// POKER.
	/// </summary>
	private string[] gameNameVal=new string[3]{"TEEN PATTI","RUMMY","POKER"};

	public Button bgBtn;
	public Text gameName;
	public GameObject batchObj;
	public Text batchText;

	public GameObject bounsObj;
	public Text bonusText;

	public Image gameChips;
	int itemIndex;
	public Image gameImg;
	public Text gameText;
	public SwithLobbyPopupScript switchLobbyScript;

	void Start () {
	}
	/// <summary>
	/// index is the button's index into availableSwitchOPtion, set each time the popup is
	/// filled.
	/// </summary>
	public void SetData(int index){
		itemIndex = index;
	}
	public void btnClicked(){
		PopupLayer.Instance.switchGameObj.SetActive (true);
		GameData.Instance.isSwitchGame = true;
		GameData.Instance.switchGameItem=itemIndex;

		// The slot index, set from the common response, is applied here to the current game's own
		// SwitchPopUpResponse list; a game id with no case skips tracking and the game start but
		// still hides the popups below.
		switch(GameData.Instance.gameId){
			case GameConstants.GAME_NAME_TEENPATTI:

			TeenpattiMessage.SwitchPopUpResponse switchTpPopupResponse = GameData.Instance.getSocketMessage<TeenpattiMessage.SwitchPopUpResponse> ();
			trackSwitchBtnClick (switchTpPopupResponse.availableSwitchOPtion [itemIndex].target);
			ParentController.Instance.playNowButtonClicked (gameNameVal [(switchTpPopupResponse.availableSwitchOPtion[itemIndex].targetGid-1)]);
			break;
			case GameConstants.GAME_NAME_RUMMY:
			RummyMessage.SwitchPopUpResponse switchRummyPopupResponse = GameData.Instance.getSocketMessage<RummyMessage.SwitchPopUpResponse> ();
			trackSwitchBtnClick (switchRummyPopupResponse.availableSwitchOPtion [itemIndex].target);
			ParentController.Instance.playNowButtonClicked (gameNameVal [(switchRummyPopupResponse.availableSwitchOPtion[itemIndex].targetGid-1)]);
			break;

			case GameConstants.GAME_NAME_POKER:
			PokerMessage.SwitchPopUpResponse switchPokerPopupResponse = GameData.Instance.getSocketMessage<PokerMessage.SwitchPopUpResponse> ();
			trackSwitchBtnClick (switchPokerPopupResponse.availableSwitchOPtion [itemIndex].target);
			ParentController.Instance.playNowButtonClicked (gameNameVal[(switchPokerPopupResponse.availableSwitchOPtion[itemIndex].targetGid-1)]);
			break;
		}

		// Runs for every game id, after the game start has been requested.
		switchLobbyScript.hidePopup ();
		RateUsScript popup = PrefabInstantiator.Instance.getLoadedPrefab<RateUsScript> (PopupLayer.Instance.layer1, false);
		if (popup != null)
			popup.hidePopup ();
	}


	/// <summary>
	/// Fills the shared TrackingData instance with the target name and current game, adds the chip
	/// stack only when an account response is present, then sends it.
	/// </summary>
	private void trackSwitchBtnClick (string targetName)
	{
		TrackingData tckData = TrackingData.Instance;
		tckData.setSt1 ("SwitchPopUp");
		tckData.setSt2 (targetName);
		tckData.setSt3 (""+GamePlayUtils.Instance.getTrackGameID ());
		tckData.setName ("TappedSwitch");
		
		CommonMessage.AccountDetailResponse accountResponse = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse> ();
		if(accountResponse != null)
		{
			tckData.setValue (""+accountResponse.chipsStck);
		}
		TrackingUtility.getInstance ().trackAction (tckData);
		
	}

}

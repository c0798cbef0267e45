/*
 * A back menu for a table. It offers going back to the lobby, switching tables, and switching to
 * one of the other two games. startPopupOpen sets gameIcon1 and gameIcon2 to the two games that
 * are not being played, as indices into gameName and gameIconSprite. The two game buttons later
 * use those indices to send a switch request and start play in that game. Most actions close the
 * menu and set isSceneChanging, and each one that completes records an event through the shared
 * TrackingData instance.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonMessage;
using CommonLibrary;

public class BackMenu : BasePopup
{
    public Text txtSwitchTable;

    public Button[] backMenuBtn;
    /// <summary>
    /// Index into gameName and gameIconSprite for the first alternative game, set each time the
    /// popup opens. onStoreClick reads it.
    /// </summary>
    int gameIcon1;
    /// <summary>
    /// Index of the second alternative game, read by onSettingsClick.
    /// </summary>
    int gameIcon2;
    public Sprite[] gameIconSprite;
    public Image[] playTextImg;
    public Sprite[] playTexts;
    public bool isSceneChanging = false;
    public Button switchTableButton;
    private readonly string CLASSNAME = "BackMenu";
    /// <summary>
    /// Order matters: index 0 is teen patti, 1 is rummy and 2 is poker. The index plus one is sent
    /// as the target game id. For example, from rummy gameIcon1 is 0, which sends target 1 and
    /// plays "TEEN PATTI".
    /// </summary>
    private string[] gameName = new string[3] {"TEEN PATTI","RUMMY","POKER"};
    protected override void startPopupOpen() {
        base.startPopupOpen();

        // Each branch keeps the two remaining games in index order. Any game id other than teen
        // patti or rummy falls through to the poker case.
        if (GameData.Instance.gameId == GameConstants.GAME_NAME_TEENPATTI) {
            gameIcon1 = 1;
            gameIcon2 = 2;
            // A game's play-text image only switches to the second sprite when its local "played"
            // flag is true. Otherwise the image keeps whatever sprite it already had.
            if (LocalStorageUtility.getBooleanValue ("isRummyPlayed"))
                playTextImg [0].sprite = playTexts [1];
            if (LocalStorageUtility.getBooleanValue ("isPokerPlayed"))
                playTextImg [1].sprite = playTexts [1];
        } else if (GameData.Instance.gameId == GameConstants.GAME_NAME_RUMMY) {
            gameIcon1 = 0;
            gameIcon2 = 2;
            if (LocalStorageUtility.getBooleanValue ("isTeenpattiPlayed"))
                playTextImg [0].sprite = playTexts [1];
            if (LocalStorageUtility.getBooleanValue ("isPokerPlayed"))
                playTextImg [1].sprite = playTexts [1];
        } else {
            gameIcon1 = 0;
            gameIcon2 = 1;
            if (LocalStorageUtility.getBooleanValue ("isTeenpattiPlayed"))
                playTextImg [0].sprite = playTexts [1];
            if (LocalStorageUtility.getBooleanValue ("isRummyPlayed"))
                playTextImg [1].sprite = playTexts [1];
        }
        
        // The images are resized to their native size because a sprite may have just been swapped.
        playTextImg[0].SetNativeSize();
        playTextImg[1].SetNativeSize();

		backMenuBtn[0].image.sprite = gameIconSprite[gameIcon1];
		backMenuBtn[1].image.sprite = gameIconSprite[gameIcon2];

    }

    /// <summary>
    /// The switch-table button is re-enabled and sound is stopped before the menu closes and
    /// control passes to the lobby exit.
    /// </summary>
    public void onExitToLobby() {
		enableSwitchTableBut (true);
        isSceneChanging = true;
        AudioPlayer.instance.stopSound();
        closeMenu();
         
        GameParentController.Instance.onExitToLobbyClicked();
        TrackingData track = TrackingData.Instance;
        // The tracking label is the table id and the game number joined by an underscore.
        track.setSt1(GameData.Instance.currTableID + "_" + GameParentController.Instance.getGameNumber());
        track.setSt2("BackMenu");
        track.setName("MenuBtnLobby");
        TrackingUtility.getInstance().trackAction(track);
    }

    public void switchTable() {
        closeMenu();
        // During a started deals-rummy tournament, only the exit alert is shown. Nothing is
        // switched, and isSceneChanging stays unchanged.
        if(RummyGameData.Instance.isDealsRummy() && RummyGameData.Instance.isTournamentStarted){
            RummyGameController.Instance.showTournamentExitAlert (GamePlayConstants.TOURNAMENT_ALERT_JOIN_NEW_TABLE);
        }else{
            // The tournament player list and its cached socket message are cleared before
            // switching, so the new table does not reuse them.
            RummyGameData.Instance.setTrnPlayerList = null;
            GameData.Instance.removeSocketMessage<RummyMessage.TrnPlayerList> ();
            GameParentController.Instance.switchGameTable();
            isSceneChanging = true;

            long gameNumber = GameParentController.Instance.getGameNumber();
            TrackingData track = TrackingData.Instance;
            track.setSt1(GameData.Instance.currTableID + "_" + gameNumber);
            track.setSt2("BackMenu");
			if (GameData.Instance.gameId == GameConstants.GAME_NAME_POKER) {
				track.setName ("Poker_MenuBtnSwitch");
				// The chip stack is added as the tracking value only when an account response is
				// cached.
				AccountDetailResponse accountDetailResponse = GameData.Instance.getSocketMessage<AccountDetailResponse> ();
				if (accountDetailResponse != null)
					track.setValue ("" + accountDetailResponse.chipsStck);
			} else {
				track.setName ("MenuBtnSwitch");
			}
            TrackingUtility.getInstance().trackAction(track);

            // An open switch popup is hidden without animation once the switch starts.
            SwitchPopupScript switchPopup= PrefabInstantiator.Instance.getLoadedPrefab<SwitchPopupScript>(PopupLayer.Instance.layer1);
            if (switchPopup.gameObject.activeSelf)
            {
                switchPopup.HidePopupWithoutAnim();
            }
        }
    }

    public void onStoreClick()
    {
        
        closeMenu();
        isSceneChanging = true;
        // When offline, the menu is still closed and isSceneChanging is still set, but no switch
        // request or tracking happens.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

		enableSwitchTableBut(true);
        // This switches to the first alternative game, not the store. The target game id is
        // gameIcon1 + 1, and both template ids are 0.
        sendSwitchGameHandReq(0, gameIcon1+1, 0);
        ParentController.Instance.clearPredefinedChatData();
        ParentController.Instance.playNowButtonClicked(gameName[gameIcon1]);
        TrackSwitchGameAtBackToLobby();
    }

	/// <summary>
	/// The button's interactable state and its SwitchTableText are kept in step.
	/// </summary>
	public void enableSwitchTableBut(bool isEnabled){
		switchTableButton.interactable = isEnabled;
		switchTableButton.GetComponent<SwitchTableText> ().SetEnabled (isEnabled);
	}

    public void TrackSwitchGameAtBackToLobby()
    {
        TrackingData track = TrackingData.Instance;
        track.setSt1("BacktoLobbyMenu");
        track.setSt2(string.Empty);
        track.setSt3("" + GamePlayUtils.Instance.getTrackGameID());
        track.setName("SwitchedGameLobby");
        if (GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>() != null)
        {
            track.setValue("" + (GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>().chipsStck).ToString());
        }
        TrackingUtility.getInstance().trackAction(track);
    }

    public void onSettingsClick()
    {
        closeMenu();
        isSceneChanging = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

		enableSwitchTableBut (true);
        // This switches to the second alternative game using gameIcon2 + 1, with the same steps as
        // onStoreClick.
        sendSwitchGameHandReq(0, gameIcon2+1, 0);
        ParentController.Instance.clearPredefinedChatData();
        ParentController.Instance.playNowButtonClicked(gameName[gameIcon2]);
        TrackSwitchGameAtBackToLobby();
    }


   public void closeMenu() {
        
        GamePlayUtils.playButtonClickSound();
        
        this.gameObject.SetActive(false);
    }


	/// <summary>
	/// Hiding routes through closeMenu, so the popup is only deactivated and the click sound is
	/// played.
	/// </summary>
	public override void hidePopup()
	{
		closeMenu ();
	}

    private void showLog(string msg)
    {
        ParentController.showLog(CLASSNAME + " : " + msg);
    }

    private void trackingSettingsClicked()
    {
       
        TrackingData data = TrackingData.Instance ;
        data.setSt3("" + GamePlayUtils.Instance.getTrackGameID());
        data.setName("SettingsClicked");
        TrackingUtility.getInstance().trackAction(data);
    }
    /// <summary>
    /// A thin pass-through to the parent controller's switch request.
    /// </summary>
    private void sendSwitchGameHandReq(int tempID, int targetGID, int targetTempID)
    {
        ParentController.Instance.sendSwitchHandlerReq (tempID,targetGID,targetTempID);
    }
}

/*
 * Runs the main lobby: on scene load it drops stale server messages, refreshes chips, may open the
 * adhoc popup, claims a bonus whose time has passed, sends a one-time conversion request per
 * player, fades in the play buttons and checks for the returning bonus popup. The play buttons are
 * built from the game list in the stored UCMainLobbyResponse. Clicking one loads that game's
 * assets, fades the buttons out in ShowBtnShrinkAnim, then switches scene and asks for account
 * details. State is shared through GameData socket messages and LocalStorageUtility flags rather
 * than fields, apart from playNowCanvasGroup, which is looked up before every tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CommonLibrary;
using System;

public class MainLobbyController : LobbyParentController
{

    #region GameLifeCycle
    [SerializeField]
    Animator mainLogoAnimator;
    /// <summary>
    /// Canvas group of the first child of playNowButtons; it is fetched in onSceneLoad and again in
    /// ShowBtnShrinkAnim, and both fades tween its alpha.
    /// </summary>
    CanvasGroup playNowCanvasGroup;

    /// <summary>
    /// Uses an "as" cast, so this is null whenever the scene's current controller is not a
    /// MainLobbyController.
    /// </summary>
    public static MainLobbyController Instance
    {
        get
        {
            return ParentController.instance as MainLobbyController;
        }
    }


    void Start()
    {

        base.Start();
        // The Claim request built in onSceneLoad reads this field, so the main lobby's game id is
        // 0 once Start has run.
        GameData.Instance.gameId = 0;
        mainLogoAnimator.enabled = true;



	}

    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        // Conversion animations on the profile are stopped before the chips are refreshed below.
        killConversionRelatedAnimation();
        playNowCanvasGroup = playNowButtons.transform.GetChild(0).GetComponent<CanvasGroup>();
        // Buttons start invisible; the Invoke at the end of this method fades them in 0.35 s
        // later.
        playNowCanvasGroup.alpha = 0f;
        // Responses kept from a game's lobby are removed so they are not reused from the main
        // lobby.
        GameData.Instance.removeSocketMessage<CommonMessage.NLBootResponse>();
        GameData.Instance.removeSocketMessage<CommonMessage.GetAllTemplateResponse>();
        LobbyPlayerProfile.Instance.updateChips();
        CommonMessage.AdhocMessageResponse adhocResponse = GameData.Instance.getSocketMessage<CommonMessage.AdhocMessageResponse>();

        // With a stored adhoc response the icon goes on layer1, then showAdhocPopup opens the
        // popup unless GameData.isAdhocShow is already set.
        if (adhocResponse != null)
        {
            PrefabInstantiator.Instance.getLoadedPrefab<AdhocIconScript>(layer1.transform, true);

            showAdhocPopup();

        }
        // PrevSceneIndex must be present and boxed as a short; any other boxed type fails the
        // unboxing cast.
        short fromScene = (short)sceneLoadData["PrevSceneIndex"];
		// The bonus check is skipped when returning from any of the three game lobbies, so it runs
		// on entries from other scenes.
		if(fromScene != BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX && fromScene != BaseController.GAME_POINTRUMMYLOBBY_INDEX && fromScene != BaseController.GAME_POKERLOBBY_INDEX)
		{
        CommonMessage.UCMainLobbyResponse mainLobbyResponse = GameData.Instance.getSocketMessage<CommonMessage.UCMainLobbyResponse>();
        // Both sides are milliseconds, the current time taken from DateTime ticks (10,000 ticks
        // per ms). A lastbonustime 5,000 ms behind now gives -5,000, so the Claim is sent.
        long timeLeft = mainLobbyResponse.lastbonustime - System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        if (timeLeft <= 0)
        {
            CommonMessage.Claim claimBonus = new CommonMessage.Claim();
                claimBonus.gameId = GameData.Instance.gameId;
                MessageHandler.Instance.sendMessage(claimBonus);
            }
		}

        // Sent when the flag was never stored or another player id was stored last, so each player
        // id triggers the request once on this device until the stored values change.
        if (!LocalStorageUtility.getBooleanValue("IsConversionNUJShown") || UserData.Instance.playerID != LocalStorageUtility.getIntValue("conversionUserId")) {
            CommonMessage.CommonAccountUxRequest conRequest = new CommonMessage.CommonAccountUxRequest();
            conRequest.type = 0;
            MessageHandler.Instance.sendMessage(conRequest);
            // Both values are stored right after sending so the next load of this scene does not
            // send again for the same player.
            LocalStorageUtility.storeLocally("conversionUserId", (int)UserData.Instance.playerID);
            LocalStorageUtility.storeLocally("IsConversionNUJShown", true);
        }
        // Permission tracking runs only when the previous scene index is 1 or 2.
        if(fromScene == 2 || fromScene == 1)
        {
            NativeCall.Instance.trackMultiPermission();
        }
        clearPredefinedChatData();
        // Invoked by method name, so renaming FadeAnimForButtons silently stops the fade-in.
        Invoke("FadeAnimForButtons", 0.35f);
        sendURtoUCNujSeen();
        checkForReturningBonusPopup();
    }

    public void sendURtoUCNujSeen()
    {
        // Only the build with this exact application identifier reports the upgrade journey as
        // seen.
        if (Application.identifier.Equals("com.evsanor.ultimaterummy.playstore"))
        {
            CommonMessage.ChangeLobbyMessage lobbyMsg = GameData.Instance.getSocketMessage<CommonMessage.ChangeLobbyMessage>();
            RummyMessage.URUpgradeNUJ urupgradeNujInfo = GameData.Instance.getSocketMessage<RummyMessage.URUpgradeNUJ>();
            // The report needs both the stored lobby change pointing at rummy and a stored
            // URUpgradeNUJ message.
            if (lobbyMsg.gid == GameConstants.GAME_NAME_RUMMY && urupgradeNujInfo != null)
            {
                CommonMessage.URUpgradeNUJSeen urNujSeenInfo = new CommonMessage.URUpgradeNUJSeen();
                MessageHandler.Instance.sendMessage(urNujSeenInfo);
                // Resetting gid to 0 and storing the message again makes the condition above false
                // on later loads, so the report is sent once.
                lobbyMsg.gid = 0;
                GameData.Instance.setSocketMessage(lobbyMsg);
            }
        }
    }
    private void FadeAnimForButtons()
    {
        // Fades the button group from its current alpha to 1 over 0.8 s.
        DOTween.To(() => this.playNowCanvasGroup.alpha, x => this.playNowCanvasGroup.alpha = x, 1f, 0.8f);
    }

    public override void showAdhocMaxPopup()
    {
        GamePlayUtils.playButtonClickSound();

        // The popup goes on PopupLayer's layer2, unlike the icon, which goes on this lobby's
        // layer1.
        AdhocBasePopup adhocBasePopupInstance = PrefabInstantiator.Instance.getLoadedPrefab<AdhocBasePopup>(PopupLayer.Instance.layer2);
        adhocBasePopupInstance.openAnimation();
    }
	

    /// <summary>
    /// Empty so the main lobby sends no template request.
    /// </summary>
    protected override void sendTemplateRequest()
    {
        // does nothing here
    }

    public override void handleAccDetResponse(CommonMessage.AccountDetailResponse acr)
    {

        base.handleAccDetResponse(acr);

		// Turns the remaining duration into an absolute deadline in ms, and that value stays in
		// acr. With timeduration 60,000 at time T it becomes T+60,000, and the next line passes
		// back about 60,000 ms.
		acr.timeduration = acr.timeduration + System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
		lobbyBonusScript.setBonusTime(acr.timeduration - System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
        // The day count of the returning player goes to AppsFlyer tracking.
        AppsFlyer_init.instance.trackReturningPlayer(acr.dayReturnCount);

        addBonusWindow();
    }

    public override void handleAdhocRes()
    {
        showAdhocPopup();
    }


    public override void onPaymentCompleteResponse(CommonMessage.PaymentCompleteResponse response)
    {
        base.onPaymentCompleteResponse(response);
    }
    public override void onPaymentInitResponse(CommonMessage.PaymentInitResponse pir)
    {
        base.onPaymentInitResponse(pir);
    }
    #endregion

    #region PlayNowButtonsHandler
    protected override void addPlayNowButtons()
    {
        // Without a stored lobby response the buttons are left as they are.
        CommonMessage.UCMainLobbyResponse lobbyMessage = GameData.Instance.getSocketMessage<CommonMessage.UCMainLobbyResponse>();

        if (lobbyMessage != null)
        {
            List<int> lbList = lobbyMessage.mainLobbyItemList;

            List<PlayButtonData> buttonDataList = new List<PlayButtonData>();

           CommonMessage.MegaBonusDetails megaBonusInfo = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails>();

            for (int i = 0; i < lbList.Count; i++)
            {
                PlayButtonData pbd = new PlayButtonData();
                pbd.fontSize = 40;
                bool isValid = true;
                pbd.showMegaBonusTag = false;
                // The tag needs a stored MegaBonusDetails, the feature flag on, and the details'
                // gid equal to this item's game id.
                if (megaBonusInfo != null && GameData.Instance.isMegaBonusEnabled && megaBonusInfo.gid == lbList[i])
                {
                    pbd.showMegaBonusTag = true;
                }

                // Only the three game ids get a button; any other id is marked invalid and
                // dropped, so four ids with one unknown give three buttons in list order.
                switch (lbList[i])
                {
                    case GameConstants.GAME_NAME_TEENPATTI:
                        pbd.buttonName = "TEEN PATTI";
                        break;

                    case GameConstants.GAME_NAME_RUMMY:
                        pbd.buttonName = "RUMMY";
                        break;

                    case GameConstants.GAME_NAME_POKER:
                        pbd.buttonName = "POKER";
                        break;

                    default: isValid = false;
                        break;
                }
                
                if (isValid)
                {
                    buttonDataList.Add(pbd);
                }
            }
            
            // The button names set here are the strings playNowButtonClicked switches on, so both
            // must change together.
            playNowButtons.setButtons(buttonDataList);
        }
    }

    public override void playNowButtonClicked(string btnName)
    {
        short gameID = 0;
        short gameSceneID = 0;
        // Kills every running DOTween tween, including the fade-in if it has not finished.
        DOTween.KillAll();
        switch (btnName)
        {
            case "TEEN PATTI":
                {
                    gameID = GameConstants.GAME_NAME_TEENPATTI;
                    gameSceneID = BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX;

                    // Scene switching waits for the async asset load; any callback status other
                    // than loaded does nothing, and the busy cursor is shown only once loading
                    // succeeds.
                    GameLoader.Instance.loadGameAssetsAsync(gameID, (category, status) =>
                    {
                        if (status == GameLoaderConstants.LoadStatus.k_eLoaded)
                        {
                            PopupLayer.Instance.enableBusyCursor = true;
                            StartCoroutine(ShowBtnShrinkAnim(gameSceneID, gameID));
                        }
                    });


                    break;
                }
            case "RUMMY":
                {
                    gameID = GameConstants.GAME_NAME_RUMMY;
                    gameSceneID = BaseController.GAME_POINTRUMMYLOBBY_INDEX;

                    GameLoader.Instance.loadGameAssetsAsync(gameID, (category, status) =>
                    {
                        if (status == GameLoaderConstants.LoadStatus.k_eLoaded)
                        {
                            PopupLayer.Instance.enableBusyCursor = true;
                            StartCoroutine(ShowBtnShrinkAnim(gameSceneID, gameID));
                        }
                    });
                    break;
                }
            case "POKER":
                {
                    gameID = GameConstants.GAME_NAME_POKER;
                    gameSceneID = BaseController.GAME_POKERLOBBY_INDEX;
                    GameLoader.Instance.loadGameAssetsAsync(gameID, (category, status) =>
                    {
                        if (status == GameLoaderConstants.LoadStatus.k_eLoaded)
                        {
                            PopupLayer.Instance.enableBusyCursor = true;
                            StartCoroutine(ShowBtnShrinkAnim(gameSceneID, gameID));
                        }
                    });
                    break;
                }

            default:
                {
                    // An unrecognised name reaches here with both ids still 0, so this check
                    // passes and scene 0 is loaded with account details asked for game 0.
                    if (gameSceneID <= 12)
                    {
                        PopupLayer.Instance.enableBusyCursor = true;
                        BaseController.SwitchScene(gameSceneID);
                        GamePlayUtils.Instance.sendAccountDetails(gameID);
                    }
                    break;
                }

        }
    }

    IEnumerator ShowBtnShrinkAnim(short gameSceneID, short gameID)
    {
        // The group is fetched again because this coroutine may run after the field changed or the
        // hierarchy was rebuilt.
        playNowCanvasGroup = playNowButtons.transform.GetChild(0).GetComponent<CanvasGroup>();
        DOTween.To(() => this.playNowCanvasGroup.alpha, x => this.playNowCanvasGroup.alpha = x, 0f, 0.3f);
        // Waiting 0.4 s lets the 0.3 s fade-out finish before the scene changes.
        yield return new WaitForSeconds(0.4f);
        BaseController.SwitchScene(gameSceneID);
        // Account details are requested for the chosen game right after the scene switch starts.
        GamePlayUtils.Instance.sendAccountDetails(gameID);
    }

    public void showAdhocPopup()
    {
        CommonMessage.AdhocMessageResponse adhocResponse = GameData.Instance.getSocketMessage<CommonMessage.AdhocMessageResponse>();

        if (adhocResponse != null)
        {
            PrefabInstantiator.Instance.getLoadedPrefab<AdhocIconScript>(layer1.transform, true);
        }

        // The popup prefab is fetched on every call, but opened only while GameData.isAdhocShow is
        // false; setting it true here keeps later calls from reopening it.
        AdhocBasePopup adhocBasePopupInstance = PrefabInstantiator.Instance.getLoadedPrefab<AdhocBasePopup>(PopupLayer.Instance.layer2);
        if (!GameData.Instance.isAdhocShow)
        {
            adhocBasePopupInstance.openAnimation();
            // The custom permission window is shown together with the first adhoc popup.
            BaseController.Instance.showCustomPermissionWindow();
            GameData.Instance.isAdhocShow = true;
        }
    }
    #endregion

    public void showReturningBonusPopup(CommonMessage.ReturningBonusResponse rbResponse)
    {
        ReturningBonusPopup rbPopup = PrefabInstantiator.Instance.getLoadedPrefab<ReturningBonusPopup>(PopupLayer.Instance.layer3);
        // Placed as the first child of layer3 so popups already on that layer draw above it.
        rbPopup.transform.SetAsFirstSibling();
        rbPopup.setData(rbResponse);
        rbPopup.showPopup();
    }

    void killConversionRelatedAnimation()
    {
        LobbyPlayerProfile.Instance.killConversionAnimation();
    
    }
 
    void setReturningBonusData()
    {
        CommonMessage.ReturningBonusResponse returningMsgRes = new CommonMessage.ReturningBonusResponse();
        List<CommonMessage.ReturningBonusInfo> rbInfoList = new List<CommonMessage.ReturningBonusInfo>();

        for (int i = 1; i < 8; i++)
        {
            CommonMessage.ReturningBonusInfo bonusInfo = new CommonMessage.ReturningBonusInfo();
            bonusInfo.dayCounter = i;
            bonusInfo.bonusChips = (i * 100001);
            bonusInfo.bonusHammers = 0;
            rbInfoList.Add(bonusInfo);
        }

        returningMsgRes.returningBonusInfo = rbInfoList;
        returningMsgRes.dayCounter = 5;

        GameData.Instance.setSocketMessage(returningMsgRes);
    }

    /// <summary>
    /// Without a stored ReturningBonusResponse nothing happens.
    /// </summary>
    void checkForReturningBonusPopup()
    {
        CommonMessage.ReturningBonusResponse returningMsgRes = GameData.Instance.getSocketMessage<CommonMessage.ReturningBonusResponse>();
        if (returningMsgRes != null)
        {
            bool isReturningBonusPopupShown = LocalStorageUtility.getBooleanValue(GamePlayConstants.RETURNING_BONUS_POPUP_SHOWN);
            bool isNewUser = GameData.Instance.isNewUser;
            bool isComingFromGS = GameData.Instance.isComingFromGS;

            // New users see the popup only when GameData.isComingFromGS is set and the flag is
            // unset; other users see it whenever the flag is unset. Storing the flag after showing
            // limits it to once while the flag stays stored.
            if (isNewUser)
            {
                if (isComingFromGS && !isReturningBonusPopupShown)
                {
                    showReturningBonusPopup(returningMsgRes);
                    LocalStorageUtility.storeLocally(GamePlayConstants.RETURNING_BONUS_POPUP_SHOWN, true);
                }
            }
            else
            {
                if (!isReturningBonusPopupShown)
                {
                    showReturningBonusPopup(returningMsgRes);
                    LocalStorageUtility.storeLocally(GamePlayConstants.RETURNING_BONUS_POPUP_SHOWN, true);
                }
            }
        }
    }
}

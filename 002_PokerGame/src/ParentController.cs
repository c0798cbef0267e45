/*
 * Holds three classes. PopupLayer is a persistent overlay with three popup layers, a busy cursor
 * and an asset loading layer, reached through a static Instance. ParentController is the base of
 * the scene controllers: Awake makes the newest controller the static instance, Update pumps
 * MessageHandler and LoginHandler each frame, and its handlers turn server messages into popups,
 * toasts, scene switches and GameData entries. SigninController runs the sign-in screen: it resets
 * login state on load, drives the Facebook and guest buttons, shows error and permission popups
 * and sends tracking events.
 */
using System;
using System.Collections.Generic;
using CommonLibrary;
using DG.Tweening;
using CommonMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Overlay that outlives scene loads and holds the layers every controller puts popups on, plus the
/// busy cursor and the asset loading image.
/// </summary>
public class PopupLayer : MonoBehaviour
{
    // reference to the prefab which is actually shown for showing popup
    [SerializeField]
    private GameObject _layer1;

    [SerializeField]
    private GameObject _layer2;

    [SerializeField]
    private GameObject _layer3;

    [SerializeField]
    private Image _busyCursorLayer;

    public Image _assetLoadingLayer;

    [SerializeField]
    private Canvas canvas;

    public GameObject switchGameObj;

    [SerializeField]
    // reference to the text fild for displaying any busy message
    private Text _busyText;

    private static PopupLayer instance;

    public string BusyMessage
    {
        get
        {
            return _busyText.text;
        }
        set
        {
            _busyText.text = value;
        }
    }

    void Awake()
    {
        instance = this;
        // Kept across scene switches, so every scene's controllers reach the same layers through
        // Instance.
        DontDestroyOnLoad(this);
        // The busy cursor layer is sized to 1500 by 1000 so it covers the screen area behind the
        // cursor.
        _busyCursorLayer.rectTransform.sizeDelta = new Vector2(1500, 1000);
    }

    /// <summary>
    /// A null camera renders the canvas as a screen overlay; otherwise the canvas is drawn through
    /// the given camera. Both keep sorting order 2.
    /// </summary>
    public void setCamera(Camera camera)
    {
        if (camera == null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = 2;
        }
        else
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.sortingOrder = 2;
            canvas.worldCamera = camera;
        }
    }

    public static PopupLayer Instance
    {
        get
        {
            return instance;
        }
    }

    void OnDestroy()
    {
        // Clears the static reference, so Instance returns null once the object is destroyed.
        instance = null;
    }

    public Transform layer1
    {
        get
        {
            return _layer1.transform;
        }
    }

    public Transform layer2
    {
        get
        {
            return _layer2.transform;
        }
    }

    public Transform layer3
    {
        get
        {
            return _layer3.transform;
        }
    }

    /// <summary>
    /// Write-only. Each set clears the busy message, so set BusyMessage after enabling the cursor,
    /// not before.
    /// </summary>
    public bool enableBusyCursor
    {
        set
        {
            _busyText.text = string.Empty;
            _busyText.gameObject.SetActive(value);
            _busyCursorLayer.gameObject.SetActive(value);
        }
    }

	public bool enableAssetLoading
	{
		set
		{
			_assetLoadingLayer.gameObject.SetActive(value);
		}
	}

    /// <summary>
    /// Reports the layer's own active flag, so it stays true even if a parent object is inactive.
    /// </summary>
    public bool hasBusyCursor
    {
        get
        {
            return _busyCursorLayer.gameObject.activeSelf;
        }
    }
}
/// <summary>
/// Controller of the sign-in screen; it relies on ParentController for instance registration and
/// the per-frame message pump.
/// </summary>
public class SigninController : ParentController
{
    public GameObject multiplelogin;
    [SerializeField]
    GameObject guestLoginBtn;
    [SerializeField]
    GameObject facebookLoginBtn;

    const string BUT_TYPE_FB = "butTypeFb";
    const string BUT_TYPE_GUEST = "butTypeGuest";

    public static SigninController Instance
    {
        get
        {
            // A direct cast, so this throws if the current controller is of another type.
            return (SigninController)instance;
        }
    }
    void Start()
    {
        // The socket is closed on entry so the login starts from a fresh connection.
        MessageHandler.Instance.closeSocket();
        trackingSignInLoaded();
        enableButton(BUT_TYPE_FB, true);
        enableButton(BUT_TYPE_GUEST, true);
    }
    void Update()
    {
        // Unity calls this class's own Update, so base.Update must be called to keep
        // MessageHandler and LoginHandler running.
        base.Update();
    }


    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        // Login state, flow data and the own-picture download flag are reset so a new login starts
        // clean.
        MessageHandler.Instance.loginFlow = false;
        LoginFlowUtil.Instance.clearData();
        ImageDownloader.Instance.hasDownloadedMyPic = false;
        if (sceneLoadData != null)
        {
            // The multiple-login notice wins; the error payload is read only when that key is
            // absent.
            if (sceneLoadData.ContainsKey(GamePlayConstants.ISMULTIPLELOGIN))
            {
                multiplelogin.SetActive (true);
            }
            else if (sceneLoadData.ContainsKey((MessageServices.CMD_ERROR + "")))
            {
                // The error is stored under the error command number turned into a string.
                ErrorDet errorDetInfo = (ErrorDet)sceneLoadData[(MessageServices.CMD_ERROR + "")];
                try
                {
                    // The error info is parsed as LimitFBDetails and shown with the stored
                    // Facebook id and name. Any failure in parsing or in the casts is caught and
                    // ignored, so the scene still loads.
                    LimitFBDetails limitFBInfo = MessageHandler.getMessage<LimitFBDetails>(errorDetInfo.errorInfo);
                    handleNfbLogin(limitFBInfo, (long)sceneLoadData[GamePlayConstants.NFBID], (string) sceneLoadData[GamePlayConstants.NFBNAME]);
                }
                catch (Exception e)
                { }
            }
        }


        // loadData is the same dictionary as sceneLoadData after the base call. The permission
        // popup shows only with no device id and a previous scene index of 1.
        if (string.IsNullOrEmpty(DeviceData.Instance.deviceID) && (short)loadData["PrevSceneIndex"] == 1)
        {
            showIMEIPermissionPopUp();
        }
			
        trackAppOpened();
    }

     /// <summary>
     /// Empty, so a relaunch request does nothing on the sign-in screen.
     /// </summary>
     public override void relaunchApp(long pauseTime)
    {}

    public void clickOnFaceBookButton()
    {
        GamePlayUtils.playButtonClickSound();
        // The button is disabled and the busy cursor shown before the login starts, which blocks
        // repeated taps.
        enableButton(BUT_TYPE_FB, false);
        PopupLayer.Instance.enableBusyCursor = true;
        trackingSignInClicked();
        trackingSignInButtonClicked("Facebook");
        // The Facebook login starts 0.5 s later by method name; renaming fbLogin breaks it.
        Invoke("fbLogin", 0.5f);

    }


    public void clickOnGuestButton()
    {
        GamePlayUtils.playButtonClickSound();
        // Guest login needs a device id; without one a popup asks for Facebook sign-in and the
        // button stays enabled.
        if (string.IsNullOrEmpty(DeviceData.Instance.deviceID))
        {
            showNoGuestPopUp();
            return;
        }
        enableButton(BUT_TYPE_GUEST, false);
        PopupLayer.Instance.enableBusyCursor = true;
        LoginHandler.Instance.guestLogin();
        trackingSignInButtonClicked("Guest");
    }

    private void enableButton(string butId, bool isEnabled)
    {
        // Ids other than the two constants are ignored, as are missing objects or objects without
        // a Button component.
        switch (butId)
        {
            case BUT_TYPE_FB:
                if (facebookLoginBtn != null)
                {
                    Button fbButton = facebookLoginBtn.GetComponent<Button>();
                    if (fbButton != null)
                    {
                        fbButton.interactable = isEnabled;
                    }
                }
                break;
            case BUT_TYPE_GUEST:
                if (guestLoginBtn != null)
                {
                    Button guestButton = guestLoginBtn.GetComponent<Button>();
                    if (guestButton != null)
                    {
                        guestButton.interactable = isEnabled;
                    }
                }
                break;
        }
    }

    void trackingSignInLoaded()
    {
        TrackingData tData = TrackingData.Instance;
        tData.setSt3("" + DeviceData.Instance.deviceID);
        tData.setName("SignInLoaded");
        // Seconds since startup become whole milliseconds, for example 2.5 s gives 2500.
        float timeDiff = Time.time;
        int convertedMilliSecs = Mathf.RoundToInt(timeDiff * 1000f);
        tData.setValue("" + convertedMilliSecs);

        TrackingUtility.getInstance().trackAction(tData);
    }

    void trackingSignInClicked()
    {
        TrackingData tData = TrackingData.Instance;
        // The shared TrackingData object is filled and sent by each tracking method.
        tData.setSt1("");
        tData.setSt3("SignInScreen");
        tData.setName("ClickedFconnect");
        tData.setValue("");
        TrackingUtility.getInstance().trackAction(tData);
    }

    void trackingSignInButtonClicked(string btnName)
    {
        TrackingData tData = TrackingData.Instance;
        tData.setSt1(btnName);
        tData.setSt3("" + DeviceData.Instance.deviceID);
        tData.setName("SignInClicked");
        TrackingUtility.getInstance().trackAction(tData);
    }

    void trackAppOpened()
    {
        TrackingData tData = TrackingData.Instance;
        tData.setSt1("" + DeviceData.Instance.deviceID);
        tData.setSt2("");
        tData.setSt3("" + 0);

        tData.setName("AppOpened");         
        TrackingUtility.getInstance().trackAction(tData);
    }

    void fbLogin()
    {
        Debug.Log("=============>fbLogin");
        LoginHandler.Instance.fbLogin();
    }

    void showNoGuestPopUp()
    {
        InformationPopup popupInstance = PrefabInstantiator.Instance.getLoadedPrefab<InformationPopup>(PopupLayer.Instance.layer3);
        popupInstance.setHeaderText = "Login with Facebook";
        string messageStr = "We're unable to fetch your Android Id from this device for guest login. Please sign-in through Facebook to proceed.";
        string leftBtn = "Okay";
        popupInstance.popupCloseCallback = null;
        popupInstance.initNormalPopup(messageStr, null, leftBtn);
        popupInstance.showPopup();
    }
    void showIMEIPermissionPopUp()
    {
        showLog("==============> showIMEIPermissionPopUp");
        // Skipped once the "never ask" flag has been stored as true.
        if (!LocalStorageUtility.getBooleanValue("READ_PHONE_STATE_NEVER_ASK"))
        {
            InformationPopup permissionPopup = PrefabInstantiator.Instance.getLoadedPrefab<InformationPopup>(PopupLayer.Instance.layer3);
            permissionPopup.setHeaderText = "Device info permission needed!";
            string messageStr = "We need your device details to save guest account information.Denying this permission might reset your guest chips.\nPlease accept the next permission to store device details.";
            string leftBtn = "Okay";
            // Closing the popup hides it, clears this callback and then asks Android for the
            // device id permission.
            permissionPopup.popupCloseCallback = new CommonData.GenericCallback(() =>
            {
                permissionPopup.hidePopup();
                permissionPopup.popupCloseCallback = null;
                NativeCall.Instance.askSingleAndroidPermission("deviceid");
            });
            permissionPopup.initNormalPopup(messageStr, null, leftBtn);
            permissionPopup.showPopup();
        }
    }
}

/// <summary>
/// Base of every scene controller: the one controller of the showing scene is the static instance.
/// </summary>
public class ParentController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by every subclass, so it points at the controller of the most recently awakened
    /// scene.
    /// </summary>
    protected static ParentController instance;

    /// <summary>
    /// Set by onSceneLoad; subclasses read it after calling the base method.
    /// </summary>
    protected Dictionary<string, object> sceneLoadData;

    /// <summary>
    /// Text that SplashController shows while the login is still connecting.
    /// </summary>
    public string connectingMsgToDisplay;

    public static ParentController Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Static and public, so any script can log through it; SplashController hides it with a
    /// timestamped version.
    /// </summary>
    public static void showLog(string msg)
    {
        Debug.Log(msg);
    }

    /// <summary>The scene's controller is the one every other script reaches through Instance.</summary>
    protected void Awake()
    {
        instance = this;
    }

    /// <summary>Server messages and the login flow are processed once a frame.</summary>
    protected void Update()
    {
        // Message handling and login progress advance only while the current controller's Update
        // reaches this method.
        MessageHandler.Instance.Update();
        LoginHandler.Instance.Update();
    }

    public virtual void onSceneLoad(Dictionary<string, object> loadData)
    {
        sceneLoadData = loadData;
    }

    /// <summary>Starts the app again from the splash screen.</summary>
    public virtual void relaunchApp(long pauseTime)
    {
        showLog("relaunchApp after a pause of " + pauseTime + " ms");
        // Scene index 1 is loaded, the same index SigninController checks for the device id popup.
        BaseController.SwitchScene(1);
    }

    /// <summary>
    /// Outside the main lobby a game's name opens that game's lobby once its assets are loaded. A switch taken on a
    /// switch popup (GameData.isSwitchGame) shows there the bonus of the chosen option, when it has one.
    /// </summary>
    public virtual void playNowButtonClicked(string btnName)
    {
        string[] gameNames = { "TEEN PATTI", "RUMMY", "POKER" };
        short[] lobbyScenes = { BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX, BaseController.GAME_POINTRUMMYLOBBY_INDEX, BaseController.GAME_POKERLOBBY_INDEX };
        // The game id is the name's position plus one, so "RUMMY" gives 2 and picks
        // lobbyScenes[1]; the order of both arrays must match.
        short gameID = (short)(Array.IndexOf(gameNames, btnName) + 1);
        GameLoader.Instance.loadGameAssetsAsync(gameID, (category, status) =>
        {
            if (status == GameLoaderConstants.LoadStatus.k_eLoaded)
            {
                BaseController.SwitchScene(lobbyScenes[gameID - 1]);
                GamePlayUtils.Instance.sendAccountDetails(gameID);
                // The switch game object on PopupLayer is hidden once the new lobby starts
                // loading.
                PopupLayer.Instance.switchGameObj.SetActive(false);
                if (GameData.Instance.isSwitchGame)
                {
                    GameData.Instance.isSwitchGame = false;
                    // The reward comes from the option at GameData.switchGameItem in the last
                    // switch popup response.
                    long reward = SwitchPopUpResponseCommon.Instance.availableSwitchOPtion[GameData.Instance.switchGameItem].reward;
                    if (reward > 0)
                    {
                        // The popup names the game switched to, which the lobby opening next frame would set too.
                        GameData.Instance.gameId = gameID;
                        SwitchGameGotBonusPopup popup = PrefabInstantiator.Instance.getLoadedPrefab<SwitchGameGotBonusPopup>(PopupLayer.Instance.layer1);
                        popup.setData(reward, SwitchPopUpResponseCommon.Instance.content);
                        popup.showPopup();
                    }
                }
            }
        });
    }

    /// <summary>The lobby's profile counts up to the new balance.</summary>
    public virtual void handleAccDetResponse(AccountDetailResponse acr)
    {
        // Skipped when no lobby profile exists in the current scene.
        if (LobbyPlayerProfile.Instance != null)
        {
            LobbyPlayerProfile.Instance.updateChipsBonus();
        }
    }

    public virtual void handleAdhocRes()
    {
    }

    /// <summary>The purchase is paid: the chips and the offer chips credited.</summary>
    public virtual void onPaymentCompleteResponse(PaymentCompleteResponse response)
    {
        PaymentSuccessPopupScript popup = PrefabInstantiator.Instance.getLoadedPrefab<PaymentSuccessPopupScript>(PopupLayer.Instance.layer3);
        // Both the bought chips and the offer chips are passed to the popup.
        popup.setChipValue(response.chips, response.offerChips);
        popup.showPopup();
    }

    /// <summary>The server agreed to the purchase: the store takes the payment.</summary>
    public virtual void onPaymentInitResponse(PaymentInitResponse pir)
    {
        // The server's product id is handed to PaymentUtils to start the store purchase.
        PaymentUtils.Instance.purchase(pir.prodId);
    }

    /// <summary>The limited-Facebook popup: the server's text and the Facebook name.</summary>
    protected void handleNfbLogin(LimitFBDetails limitFBInfo, long nfbId, string nfbName)
    {
        NfbloginScript popup = PrefabInstantiator.Instance.getLoadedPrefab<NfbloginScript>(PopupLayer.Instance.layer3);
        popup.setData(limitFBInfo, nfbId, nfbName);
        popup.showPopup();
    }

    public void clearPredefinedChatData()
    {
        // The stored predefined chat messages are removed.
        GameData.Instance.removeSocketMessage<PredefinedMsgResponse>();
    }

    /// <summary>The store with the products of the last shop list (what the two flags meant is not implied).</summary>
    public void showStorePopup(bool a, bool b)
    {
        StorePopup popup = PrefabInstantiator.Instance.getLoadedPrefab<StorePopup>(PopupLayer.Instance.layer3);
        // Passes the last stored PaymentShopResponse, which onPaymentShopResponse keeps up to
        // date.
        popup.setItems(GameData.Instance.getSocketMessage<PaymentShopResponse>());
        popup.showPopup();
    }

    public void showSettingsPopup()
    {
        // Settings and info popups both open on layer3 with their default content.
        PrefabInstantiator.Instance.getLoadedPrefab<SettingsPopup>(PopupLayer.Instance.layer3).showPopup();
    }

    public void showInfoPopup()
    {
        PrefabInstantiator.Instance.getLoadedPrefab<AboutScript>(PopupLayer.Instance.layer3).showPopup();
    }

    /// <summary>Tells the server the player leaves the table of template tempID for game targetGID (template targetTempID, 0: its lobby).</summary>
    public void sendSwitchHandlerReq(int tempID, int targetGID, int targetTempID)
    {
        SwitchHandlerRequest request = new SwitchHandlerRequest();
        request.tempID = tempID;
        request.targetGID = targetGID;
        request.targetTempID = targetTempID;
        MessageHandler.Instance.sendMessage(request);
    }

    /// <summary>
    /// The lobby's play buttons are set again: the bonus game's button shows the tag with the new details while the
    /// feature is on, as MainLobbyController.addPlayNowButtons decides.
    /// </summary>
    public void megaBonusDetailsHandler(MegaBonusDetails details)
    {
        string[] gameNames = { "TEEN PATTI", "RUMMY", "POKER" };
        // Every PlayButton in the scene is updated in place, not rebuilt. A name outside the list
        // gives 0, so its tag shows only for gid 0.
        foreach (PlayButton button in FindObjectsOfType<PlayButton>())
        {
            PlayButtonData data = button.getButtonData();
            data.showMegaBonusTag = GameData.Instance.isMegaBonusEnabled && Array.IndexOf(gameNames, data.buttonName) + 1 == details.gid;
            button.setButton(data);
        }
    }

    /// <summary>The reminders of the mega bonus, once its details have come too.</summary>
    public void setMegaBonusNotifications(MegaBonusNotifDetails details)
    {
        MegaBonusDetails megaBonus = GameData.Instance.getSocketMessage<MegaBonusDetails>();
        if (megaBonus != null)
        {
            // Reminders are scheduled from the stored MegaBonusDetails; with none stored nothing
            // is scheduled.
            MegaBonusNotification.Instance.scheduleNotifs(megaBonus);
        }
    }

    /// <summary>The claimed bonus: its reward shows, its reminders go and the account, now richer, is asked for again.</summary>
    public void megaBonusClaimResponseHandler(MegaBonusClaimResponse response)
    {
        MegaBonusGotBonus popup = PrefabInstantiator.Instance.getLoadedPrefab<MegaBonusGotBonus>(PopupLayer.Instance.layer1);
        popup.setData(response.gid, response.rewardAmt);
        popup.showPopup();
        // All local notifications are cancelled, not only the mega bonus ones.
        MegaBonusNotification.Instance.CancelAllLocalNotifs();
        // Account details are asked for the game id currently in GameData.
        GamePlayUtils.Instance.sendAccountDetails((short)GameData.Instance.gameId);
    }

    public void VersionUpdate(VersionUpdateResponse response)
    {
        // The texts are fixed; both this and Downtime go through showInformation with a single
        // Okay button on layer3.
        showInformation("Update available", "A new version of the game is available. Please update to keep playing.");
    }

    public void Downtime(DownTimePage page)
    {
        showInformation("Under maintenance", "Our servers are down for maintenance. Please try again later.");
    }

    private void showInformation(string header, string message)
    {
        InformationPopup popup = PrefabInstantiator.Instance.getLoadedPrefab<InformationPopup>(PopupLayer.Instance.layer3);
        popup.setHeaderText = header;
        popup.initNormalPopup(message, null, "Okay");
        popup.showPopup();
    }

    public void onABFeatures(ABFeatures features)
    {
        showLog("onABFeatures : forceTokenSale = " + features.forceTokenSale + " : exchangeRate = " + features.exchangeRate);
    }

    public void onPaymentShopResponse(PaymentShopResponse response)
    {
        // Only stored; showStorePopup reads it later.
        GameData.Instance.setSocketMessage(response);
    }

    public void onEarnChipsResponse(EarnChipsResponse response)
    {
        showToast(response, "Your free chips have been added.");
    }

    public void onVerifyCodeResponse(VerifyCodeResponse response)
    {
        showToast(response, "Your code has been verified.");
    }

    public void ShowToastOfSuccessfulInvite(InviteBounsResponse response)
    {
        showToast(response, "Your friend joined! Invite bonus added.");
    }

    public void onPromoStrMsg(PromotionalStoreMessage msg)
    {
        showToast(msg, "A new offer is waiting in the store.");
    }

    public void onLobbyList(LobbyItemList list)
    {
        showLog("onLobbyList : " + list.toJSON());
    }

    /// <summary>Keeps the message, as the handlers around it do, and tells the player.</summary>
    private void showToast(AbstractMessage message, string text)
    {
        // The message is stored before the toast, so the toast text can change while the stored
        // data stays available to later screens.
        GameData.Instance.setSocketMessage(message);
        BaseController.Instance.showToast(text);
    }

    /// <summary>The deal offer, kept in the scene with its deal button to reopen it.</summary>
    public void handleContextualdeal(DealContextConfig config)
    {
        GameData.Instance.setSocketMessage(config);
        // An existing deal object in the scene is reused, so repeated configs update one deal
        // instead of adding popups.
        ContextualDealScript deal = FindObjectOfType<ContextualDealScript>();
        if (deal == null)
        {
            deal = PrefabInstantiator.Instance.getLoadedPrefab<ContextualDealScript>(PopupLayer.Instance.layer2);
        }
        deal.setData(config);
    }

    public void onContextualDealList(DealList list)
    {
        showToast(list, "New deals are waiting for you in the store.");
    }

    public void handleTargetDeal()
    {
        // Milliseconds left divided by 60,000 with integer division; 150,000 ms left shows 2
        // minutes.
        long minutesLeft = (GameData.Instance.getSocketMessage<TargetDealConfigResponse>().dealExpiryTime - System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond) / 60000;
        BaseController.Instance.showToast("Your special deal ends in " + minutesLeft + " minutes.");
    }

    public virtual void handleClaimNoLimitBonusResponse()
    {
    }

    public void handleNLBootRes(NLBootResponse response)
    {
        // Stored until the main lobby removes it when it loads.
        GameData.Instance.setSocketMessage(response);
    }

    public void onTournamentResponse(TournamentResponse response)
    {
        showToast(response, "A tournament is starting. Join from the lobby!");
    }
}

/*
 * Drives the login exchange over the game socket and routes the server's setup replies. startLogin
 * clears cached socket messages and reconnects. Once onSocketConnect runs, it sends a user ID
 * request; that response starts the heartbeat and sends a handshake, and each heartbeat frame
 * sends a main lobby request. The main lobby response picks the next scene from cached table or
 * lobby messages, then starts store purchasing. The runningLoginFlow flag blocks startLogin from
 * restarting a flow in progress, and most other replies are only cached in GameData.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLibrary;
using System;

public sealed class LoginFlowUtil{

	//Singleton code Start....
	private static readonly LoginFlowUtil instance;
	/// <summary>
	/// Set true on socket connect and cleared by the main lobby response, an error code 1 logout, a
	/// disconnect or clearData; startLogin returns early while it is set.
	/// </summary>
	private bool runningLoginFlow = false;

	/// <summary>
	/// Runtime type name, used as the prefix of every log and warning line from this class.
	/// </summary>
	private readonly string CLASSNAME;

	private LoginFlowUtil() {
		CLASSNAME = this.GetType().Name;
	}

	static LoginFlowUtil() {
		instance = new LoginFlowUtil();
	}

	public static LoginFlowUtil Instance {
		get {
			return instance;
		}
	}
	//Singleton code End....

	public void startLoginWithNewSession () {
		NativeCall.Instance.generateSessionID ();
		GameData.Instance.sessionId = NativeCall.Instance.getSessionID();
		TrackingUtility.setSessionID (GameData.Instance.sessionId);
		startLogin ();
	}

	/// <summary>
	/// Only tears down and reconnects the socket; the login messages go out from onSocketConnect.
	/// Because runningLoginFlow is set only on connect, two calls made before the socket connects
	/// both reconnect.
	/// </summary>
	public void startLogin () {

		showLog ("startLogin : this.runningLoginFlow = " + runningLoginFlow);

		if (runningLoginFlow) {
			return;
		}

		ParentController.Instance.connectingMsgToDisplay = GamePlayConstants.CONNECTING_TO_SERVER_MESSAGE;
		// Clears cached replies so table or lobby messages from an earlier session cannot steer
		// the scene choice in processUCMainLobbyResponse.
		GameData.Instance.clearAllSocketMessages ();
		MessageHandler.Instance.loginFlow = true;
		MessageHandler.Instance.disconnectAndReconnectSocket ();
		ParentController.Instance.clearPredefinedChatData ();
	}

	/// <summary>
	/// Starts the message chain once the socket is up: it marks the flow running, clears popups,
	/// shows the busy cursor and sends the user ID request.
	/// </summary>
	public void onSocketConnect () {
		ParentController.Instance.connectingMsgToDisplay = GamePlayConstants.VALIDATING_YOUR_LOGIN;
		NativeCall.Instance.setConnectionType ();
		PopupLayer.Instance.enableBusyCursor = true;
		runningLoginFlow = true;
		MessageHandler.Instance.loginFlow = true;
		GamePlayUtils.Instance.removeAllPopups ();
		sendUserIDRequest ();
	}

	public void onSocketDisconnect () {
		runningLoginFlow = false;
	}

	/// <summary>
	/// Decodes each frame by classID; any classID not listed here passes through without effect.
	/// </summary>
	public  void receivedMessage (CommonLibrary.Frame frame) {
		showLog ("receivedMessage() : " + SocketUtil.byteArrayToString (frame.payload));
		switch (frame.classID) {
		case MessageTypes.USER_ID_RESPONSE:
			handleUserIDResponse (frame);
			break;

		case MessageTypes.PREDEFINED_MSG_RESPONSE:
			CommonMessage.PredefinedMsgResponse predefinedMsgResponse = MessageHandler.getMessage<CommonMessage.PredefinedMsgResponse> (frame);
			GameData.Instance.setSocketMessage (predefinedMsgResponse);
			break;
		
		case MessageTypes.RUMMY_HANDS_CON_LIST:
			CommonMessage.RummyHSCondList list = MessageHandler.getMessage<CommonMessage.RummyHSCondList> (frame);
			GameData.Instance.setSocketMessage (list);
			break;
		case MessageTypes.MEGA_BONUS_DETAILS:
			CommonMessage.MegaBonusDetails megaBonusDetails = MessageHandler.getMessage<CommonMessage.MegaBonusDetails> (frame);
			// Keeps the server's relative timeLeft, then turns the cached copy into an absolute
			// millisecond deadline on the local clock: a timeLeft of 60000 received when Now is N
			// ms becomes N + 60000.
			GameData.Instance.megaBonusOriginalTimeLeft = megaBonusDetails.timeLeft;
			megaBonusDetails.timeLeft += System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			GameData.Instance.setSocketMessage (megaBonusDetails);
			ParentController.Instance.megaBonusDetailsHandler (megaBonusDetails);
			// A new bonus clears every scheduled-notification flag so those notifications can be
			// scheduled again; an ongoing bonus only clears the new-info flag.
			if (megaBonusDetails.isNew) {
				LocalStorageUtility.storeLocally ("isMegaFirstGamePlayed", false);
				LocalStorageUtility.storeLocally ("isMegaBonusStartNotifScheduled", false);
				LocalStorageUtility.storeLocally ("isMegaBonus1HrLeftNotifScheduled", false);
				LocalStorageUtility.storeLocally ("isMegaBonusCollectNotifScheduled", false);
			} else {
				LocalStorageUtility.storeLocally ("isMegaBonusNewInfoShown", false);
			}
			// On the first game of the bonus, cancels the start reminder and tracks the
			// cancellation once; the stored flag keeps later frames from repeating it.
			if (megaBonusDetails.currentGCount == 1) {
				if (!LocalStorageUtility.getBooleanValue ("isMegaFirstGamePlayed")) {
					LocalStorageUtility.storeLocally ("isMegaFirstGamePlayed", true);
					TrackingData td = TrackingData.Instance;
					td.setSt1 ("ClientNotifications");
					td.setSt2 ("C_ReminderNoPlayMB");
					td.setSt3 (DateTime.Now.ToString().Replace(" ", "_"));
					td.setName ("NotificationCancelled");
					TrackingUtility.getInstance ().trackAction (td);
					MegaBonusNotification.Instance.CancelMegaBonusStartNotif ();
				}
			}
			// Notifications need both the details and the notif-details messages. Each case checks
			// the cache for the other, so scheduling happens when the second one arrives, in
			// either order.
			CommonMessage.MegaBonusNotifDetails mbNotificationDetails = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusNotifDetails> ();
			if (mbNotificationDetails != null) {
				ParentController.Instance.setMegaBonusNotifications (mbNotificationDetails);
			}
		break;
		
		case MessageTypes.MEGA_BONUS_NOTIF_DETAILS:
			CommonMessage.MegaBonusNotifDetails megaBonusNotifDetails = MessageHandler.getMessage<CommonMessage.MegaBonusNotifDetails> (frame);
			GameData.Instance.setSocketMessage (megaBonusNotifDetails);
			if (GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails> () != null) {
				ParentController.Instance.setMegaBonusNotifications (megaBonusNotifDetails);
			}
		break;

		case MessageTypes.UC_MAIN_LOBBY_RESPONSE:
		
			CommonMessage.UCMainLobbyResponse ucmainlobbyresponse = MessageHandler.getMessage<CommonMessage.UCMainLobbyResponse> (frame);
			
			// lastbonustime becomes an absolute local millisecond time, the same way as the mega
			// bonus deadline.
			ucmainlobbyresponse.lastbonustime += DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			GameData.Instance.isDropDownEnabled = ucmainlobbyresponse.storedropdown;
			GameData.Instance.isNewStoreSkin = ucmainlobbyresponse.storeSkin;
			// This must be set before processUCMainLobbyResponse, because cancelAllMegaBonusNotif
			// reads it.
			GameData.Instance.isMegaBonusEnabled = ucmainlobbyresponse.megaBonusEnabled;
			processUCMainLobbyResponse (ucmainlobbyresponse);
			break;

		case MessageTypes.ERROR_MESSAGE:
			CommonMessage.ErrorDet errorDet = MessageHandler.getMessage<CommonMessage.ErrorDet> (frame);
			// Only error code 1 is acted on: it logs the user out with the error and the user's
			// Facebook ID and name, then ends the login flow. Other codes are ignored here.
			if (errorDet.errorCode == 1) {
				Dictionary<string,object> data = new Dictionary<string, object> ();
				data.Add (""+MessageTypes.ERROR_MESSAGE, errorDet);
				data.Add (""+GamePlayConstants.NFBID, UserData.Instance.appScopedFbUserID);
				data.Add (""+GamePlayConstants.NFBNAME, UserData.Instance.firstName);
				LoginHandler.Instance.logoutUser (data, true);
				MessageHandler.Instance.loginFlow = false;
				runningLoginFlow = false;
			}
			break;
		case MessageTypes.TOPUP_TIMER:
			CommonMessage.LimitFBDetails limitFB = MessageHandler.getMessage<CommonMessage.LimitFBDetails>(frame);
			GameData.Instance.setSocketMessage(limitFB);
			break;

		// Each heartbeat frame received sends a new main lobby request, so the lobby response
		// follows the heartbeat started in handleUserIDResponse.
		case FrameWork.AppID.HEART_BEAT:
			sendUCMainLobbyRequest ();
			break;

		case MessageTypes.VERSION_UPDATE_RESPONSE:
			CommonMessage.VersionUpdateResponse versionUpdate = MessageHandler.getMessage<CommonMessage.VersionUpdateResponse> (frame);
			ParentController.Instance.VersionUpdate (versionUpdate);
			break;
		case FrameWork.AppID.DISCONNECTION_PAGE:
			CommonMessage.DownTimePage DowntimeResponse = MessageHandler.getMessage<CommonMessage.DownTimePage> (frame);
			ParentController.Instance.Downtime (DowntimeResponse);
			break;
		case MessageTypes.CURRENT_TABLE_INFO:
			CommonMessage.CurrentTableInfo existingTable = MessageHandler.getMessage<CommonMessage.CurrentTableInfo> (frame);
			GameData.Instance.setSocketMessage (existingTable);
			break;
		
		case MessageTypes.CLAIM_NO_LIMIT_BONUS:
			CommonMessage.ClaimNoLimitBonusResponse claimNoLimitBonusResponse = MessageHandler.getMessage<CommonMessage.ClaimNoLimitBonusResponse> (frame);
			GameData.Instance.setSocketMessage (claimNoLimitBonusResponse);
			break;
		case MessageTypes.CHANGE_LOBBY:
			CommonMessage.ChangeLobbyMessage changeLobby = MessageHandler.getMessage<CommonMessage.ChangeLobbyMessage> (frame);
			GameData.Instance.setSocketMessage (changeLobby);
			break;
		case MessageTypes.RETURNING_BONUS_RESPONSE:
			CommonMessage.ReturningBonusResponse returningBonus = MessageHandler.getMessage<CommonMessage.ReturningBonusResponse> (frame);
			showLog ("RETURNINGBONUSRESPONSE : Login Flow Utils @@@@@@@@@@@ ~~~~~~~~~~ "+returningBonus);
			GameData.Instance.setSocketMessage (returningBonus);
			// Resets the popup-shown flag so the newly received returning bonus can be shown.
			LocalStorageUtility.storeLocally (GamePlayConstants.RETURNING_BONUS_POPUP_SHOWN, false);
			break;
		}
	}

	/// <summary>
	/// Caches the response and ends loginFlow before choosing a scene. A cached table with tableId
	/// above 0 resumes that table: account details are sent, and for three game IDs the scene
	/// switch waits until that game's assets report loaded. Otherwise a cached lobby change to
	/// UC_LIGHT loads that lobby, and anything else goes to the default lobby. runningLoginFlow is
	/// cleared at once, without waiting for asset loads.
	/// </summary>
	private void processUCMainLobbyResponse (CommonMessage.UCMainLobbyResponse ucmainlobbyresponse) {
		GameData.Instance.setSocketMessage (ucmainlobbyresponse);
		MessageHandler.Instance.loginFlow = false;

		CommonMessage.CurrentTableInfo currentTable = GameData.Instance.getSocketMessage<CommonMessage.CurrentTableInfo> ();
		CommonMessage.ChangeLobbyMessage lobbyMessage = GameData.Instance.getSocketMessage<CommonMessage.ChangeLobbyMessage> (); 
		long tableID = 0;
		if (currentTable != null) {
			tableID = currentTable.tableId;
		}

		if (tableID > 0) {
			Dictionary<string,object> data = new Dictionary<string,object>();
			// Passed to the game scene as its setup data.
			data.Add (GamePlayConstants.SEND_SETUP, true);
			GamePlayUtils.Instance.sendAccountDetails ((short)currentTable.gid);
			switch (currentTable.gid) {
			case (short)GameConstants.GameID.POKER:
				GameLoader.Instance.loadGameAssetsAsync ((short)GameConstants.GameID.POKER,
					(category, status) => {
					if (status == GameLoaderConstants.LoadStatus.k_eLoaded) {
						BaseController.SwitchScene (GameSceneConstants.POKERGAMEPLAYSCENE, data);
					}
				});
				break;
			case (short)GameConstants.GameID.TEENPATTI:
				GameLoader.Instance.loadGameAssetsAsync ((short)GameConstants.GameID.TEENPATTI,
					(category, status) => {
					if (status == GameLoaderConstants.LoadStatus.k_eLoaded) {
						BaseController.SwitchScene (GameSceneConstants.TEENPATTIGAMEPLAYSCENE, data);
					}
				});
				break;
			case (short)GameConstants.GameID.TRUNCHUNOR:
				GameLoader.Instance.loadGameAssetsAsync ((short)GameConstants.GameID.TRUNCHUNOR,
					(category, status) => {
					if (status == GameLoaderConstants.LoadStatus.k_eLoaded) {
						BaseController.SwitchScene (GameSceneConstants.RUMMYGAMEPLAYSCENE, data);
					}
				});
				break;
			case (short)GameConstants.GameID.UR:
				BaseController.SwitchScene (GameSceneConstants.RUMMYGAMEPLAYSCENE, data);
				break;
			case 5:
				BaseController.SwitchScene (11, data);
				break;
			}
		} else if (lobbyMessage != null && lobbyMessage.gid == (short)GameConstants.GameID.UC_LIGHT) {
			short gameID = (short)GameConstants.GameID.UC_LIGHT;
			short gameSceneID = (short)GameSceneConstants.UCMAINLOBBYSCENE_TP;
			GameLoader.Instance.loadGameAssetsAsync (gameID, 
				(category, status) => {
				if (status == GameLoaderConstants.LoadStatus.k_eLoaded) {
					PopupLayer.Instance.enableBusyCursor = true;
					BaseController.SwitchScene (gameSceneID); 
					GamePlayUtils.Instance.sendAccountDetails (gameID);
				}
			});
		} else {
			BaseController.SwitchScene (GameSceneConstants.IMPLOBBYSCENE);
		}

		runningLoginFlow = false;

		initPurchase ();
		cancelAllMegaBonusNotif ();
	}

	/// <summary>
	/// Cancels every local mega bonus notification when the lobby response reports the feature
	/// disabled.
	/// </summary>
	private void cancelAllMegaBonusNotif () {
		if (!GameData.Instance.isMegaBonusEnabled) {
			MegaBonusNotification.Instance.CancelAllLocalNotifs ();
		}
	}

	/// <summary>
	/// The stored product ID for the player decides the setup. For playerID 42 it reads the key
	/// PRODUCT_ID + "42". An empty value starts general purchasing; otherwise the value must parse
	/// as an int, and only that product is set up.
	/// </summary>
	private void initPurchase(){
		string productIDName = GamePlayConstants.PRODUCT_ID + UserData.Instance.playerID;
		string productId = LocalStorageUtility.getStringValue(productIDName );
		showLog("initPurchase : productIDName = "+productIDName+" : productId = "+productId);
		if (productId ==  string.Empty)
		{
			PaymentUtils.Instance.InitPurchasing();	
		}
		else
		{
			int prodId=int.Parse(productId);
			showLog("initPurchase : prodId = "+prodId);
			PaymentUtils.Instance.initializeStorePurchasingSingle(prodId);
		}
	}


	/// <summary>
	/// Lets the next startLogin run even if a flow was still marked running.
	/// </summary>
	public void clearData () {
		runningLoginFlow = false;
	}

	/// <summary>
	/// Builds the GetUserIDRequest from UserData, DeviceData, the app version and the current
	/// session ID.
	/// </summary>
	private void sendUserIDRequest() {
		PopupLayer.Instance.enableBusyCursor = true;
		UserData userData = UserData.Instance;
		DeviceData deviceData = DeviceData.Instance;
		string sessionID = GameData.Instance.sessionId;
		string dID = string.Empty; string dID1 = string.Empty;
		// int.TryParse sets its output to 0 on failure, so a bad type string sends 0; deviceIDType
		// keeps -1 only if reading deviceID throws before its TryParse.
		int deviceIDType = -1,deviceIDType1=-1;
		try{ 
			dID = deviceData.deviceID;
			// An exception while reading the primary ID is only logged as a warning and leaves dID
			// empty, which sends it into the fallback below.
			int.TryParse(deviceData.deviceIDType,out deviceIDType);
		} catch (Exception e) {
			CommonUtility.warningLog = CLASSNAME + " : sendUserIDRequest() : " + e.Message + "\n" + e.StackTrace;
		}
		dID1 = deviceData.deviceID1;
		int.TryParse(deviceData.deviceIDType1,out deviceIDType1);
		showLog("===============>DeviceID=======>" +dID);
		showLog("===============>DeviceIDType=======>" +deviceIDType);
		
		List<long> friendsIdList = userData.requestedUsers;
		
		string appVersion = Application.version;

		// With no primary device ID, falls back to the advertising ID and then to the session ID,
		// each with its own type code. Only these fallback IDs are fitted to 36 characters.
		if (string.IsNullOrEmpty(dID)) {
			dID = deviceData.adID;
			deviceIDType = 11;
			if (string.IsNullOrEmpty(dID)) {
				dID = GameData.Instance.sessionId;
				deviceIDType = 12;
			}
			
			// The string holds 36 zeros. Longer IDs keep their first 36 characters and shorter
			// ones are left-padded, so "abc" becomes 33 zeros followed by "abc".
			string zeroPadding = "000000000000000000000000000000000000";
			if(dID.Length >= zeroPadding.Length) {
				dID = dID.Substring(0, zeroPadding.Length);
			} else {
				dID = zeroPadding.Substring(0, zeroPadding.Length - dID.Length) + dID;
			}
		}

		CommonMessage.GetUserIDRequest getUserIDRequest = new CommonMessage.GetUserIDRequest ();

		getUserIDRequest.playerID = userData.playerID;
		getUserIDRequest.email = userData.email;
		getUserIDRequest.name = userData.firstName;
		getUserIDRequest.fbUid = userData.appScopedFbUserID;
		getUserIDRequest.deviceId = dID;
		getUserIDRequest.idType = deviceIDType;
		getUserIDRequest.deviceId1 = dID1;
		getUserIDRequest.idType1 = deviceIDType1;
		getUserIDRequest.loginChannel = userData.loginChannel;
		getUserIDRequest.sessionId = sessionID;
		getUserIDRequest.versionNo = appVersion;
		// One fixed application identifier selects the play store app type and acquisition code;
		// every other build reports mobile web.
		if (Application.identifier.Equals("com.evsanor.ultimaterummy.playstore")) {
			getUserIDRequest.appType = (sbyte)GameConstants.AppType.PlayStore;
			getUserIDRequest.acqGame = GamePlayConstants.PLAYSTORE_BUILD_AQC_CODE;
		} else {
			getUserIDRequest.appType = (sbyte)GameConstants.AppType.MobileWeb;
			getUserIDRequest.acqGame = GamePlayConstants.MOBILEWEB_BUILD_AQC_CODE;
		}
		getUserIDRequest.skinId = (sbyte)GameConstants.SkinId.Live;
		getUserIDRequest.fbBusinessToken = userData.fbBusinessToken;

		string GCMID = NativeCall.Instance.getGCMID ();
		// regKey is left unset when the native push ID is null or empty.
		if (GCMID != null && GCMID.Length > 0) {
			getUserIDRequest.regKey = NativeCall.Instance.getGCMID();
		}
		showLog ("===============>DeviceID=======>" +getUserIDRequest.deviceId);
		showLog ("===============>DeviceID1=======>" +getUserIDRequest.deviceId1);
		showLog ("===============>DeviceIDType=======>" +getUserIDRequest.idType);
		MessageHandler.Instance.sendMessage (getUserIDRequest);
	}

	/// <summary>
	/// Stores the server-assigned playerID and name first, so later requests, purchase keys and
	/// tracking use them. Android builds set up native SDKs here, and the heartbeat starts before
	/// the handshake is sent.
	/// </summary>
	private void handleUserIDResponse (Frame frame) {
		CommonMessage.UserIDResponse userIDResponse = MessageHandler.getMessage<CommonMessage.UserIDResponse> (frame);
		GameData.Instance.setSocketMessage (userIDResponse);
		UserData userData = UserData.Instance;
		userData.playerID = userIDResponse.playerID;
		userData.firstName = userIDResponse.name;
		if(Application.platform == RuntimePlatform.Android)
		{
		AppsFlyer_init.instance.init(Application.identifier,"YOUR_APPSFLYER_DEV_KEY","INR", ""+DeviceData.Instance.androidID); 
		NativeCall.Instance.nanigans_init();
			}
		MessageHandler.Instance.startHeartBeat ();
		GameData.Instance.bonusInfo = userIDResponse.bonusInfo;
		// Login count is updated and tracked only on the install day.
		if (userIDResponse.isInstallDay) {
			userData.loginCount = userIDResponse.loginCnt;
			AppsFlyer_init.instance.trackLogin(userIDResponse.loginCnt);
		}

		GameData.Instance.isNewUser = userIDResponse.firstUser;
		sendHandShake ();

		// Written as 0 first, so if storing the bonus throws, the stored value is 0 rather than
		// one left from an earlier login.
		LocalStorageUtility.storeLocally("LOGIN_FBBONUS", 0);
		try
		{
			LocalStorageUtility.storeLocally("LOGIN_FBBONUS", (int)userIDResponse.fbBonusChips);
		} catch (Exception) { }
	}

	/// <summary>
	/// Handshake for a fresh connection: recon is false, serviceID, gameId and appType are fixed,
	/// and it carries the session and device IDs of this login.
	/// </summary>
	private void sendHandShake () {
		PopupLayer.Instance.enableBusyCursor = true;
		UserData userData = UserData.Instance;
		CommonMessage.HandShake handshake = new CommonMessage.HandShake ();
		
		handshake.serviceID = 1;
		handshake.fbUid = userData.appScopedFbUserID;
		handshake.recon = false;
		handshake.gameId = 1;
		handshake.sessionId = GameData.Instance.sessionId;
		handshake.deviceId = DeviceData.Instance.deviceID;
		handshake.appType = (sbyte)GameConstants.AppType.MobileWeb;
		MessageHandler.Instance.sendMessage (handshake);
	}

	/// <summary>
	/// The request content comes from GameData in NORMAL mode.
	/// </summary>
	private void sendUCMainLobbyRequest () {
		PopupLayer.Instance.enableBusyCursor = true;
		CommonMessage.UCMainLobbyRequest uCMainLobbyRequest = GameData.Instance.getUcMainLobbyRequest (GamePlayConstants.NORMAL);
		MessageHandler.Instance.sendMessage (uCMainLobbyRequest);
	}

	private void showLog(string log) {
		ParentController.showLog (CLASSNAME + " : " + log);
	}
}

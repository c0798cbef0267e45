/*
 * Singleton that sits between the socket connection and the game's scene controllers. Incoming
 * frames arrive in messageReceiver: keep-alives are dropped, a few types are stored at once, and
 * the rest go to receivedMessageList, or to pauseMessageList while the game is paused. Update
 * takes one queued frame per call and passes it through parseTheMessage. That method hands it to
 * the login flow, or down a chain of scene-wide, then lobby or game, then per-game handlers chosen
 * by the current scene index. Socket status changes are only recorded by the connection callback
 * and are acted on in Update, where heartbeat, reconnect timer and disconnection popup are driven.
 * Outgoing messages get missing ids filled in and are wrapped in a Frame.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLibrary;
using CommonMessage;
using Fabric.Crashlytics;

/// <summary>
/// The static readonly instance is created once and exposed through Instance. The private
/// constructor keeps other code from creating more.
/// </summary>
public class MessageHandler
{

    //singleton class
    private static readonly MessageHandler instance = new MessageHandler();

    /// <summary>
    /// Array of messages from server
    /// </summary>
    private List<Frame> receivedMessageList = new List<Frame>();

    /// <summary>Temporary array to store all pause messages and process it as soon as game is resumed</summary>
    private List<Frame> pauseMessageList = new List<Frame>();
    
    /// <summary>
    /// Becomes true when a network-break frame arrives while paused, after which
    /// messageQueueHandling queues nothing more. Setting queueMessagesOnPause to true clears it
    /// again.
    /// </summary>
    private bool _stopQueuingMessages;

    /// <summary>flag to process login messages instead of scene specific messages</summary>
    private bool isLoginFlow = false;
    /// <summary>
    /// While true, Update dequeues from neither list and processSceneMessage leaves the busy cursor
    /// alone. It is set only through queueSceneChangeMessages.
    /// </summary>
    private bool isSceneChangeQueue = false;

    /// <summary>Class name used while logging</summary>
    private readonly string CLASSNAME;

    /// <summary>
    /// Last status reported by socketConnectionCallback. Update passes anything other than NIL to
    /// handleSocketCallback, which normally resets it to NIL.
    /// </summary>
    private SocketData.SocketStatus socketStatus = SocketData.SocketStatus.NIL;
    /// <summary>
    /// Marks a disconnect that happened with autoReconnect off. startAutoReconnect reconnects only
    /// while this is true, and connectSocket clears it.
    /// </summary>
    private bool noConnection = false;

    /// <summary>Timer to auto reconnect to server if autoReconnect is true. Waits for 1 sec before making the connect call</summary>
    private System.Timers.Timer autoReconnectTimer;

    /// <summary>
    /// The timer waits 1000 ms and, with AutoReset false, fires once per Start, calling
    /// connectSocket. onSocketDisconnect starts it when autoReconnect is on.
    /// </summary>
    private MessageHandler()
    {
        CLASSNAME = this.GetType().Name;

        autoReconnectTimer = new System.Timers.Timer(1000);
        autoReconnectTimer.Elapsed += (source, e) => connectSocket();
        autoReconnectTimer.AutoReset = false;
        autoReconnectTimer.Stop();
    }

    public static MessageHandler Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>disconnects the socket and then reconnect it to next server</summary>
    public void disconnectAndReconnectSocket()
    {
        // The old socket is closed before host and port are reread from the current config. A
        // non-numeric port makes Convert.ToInt32 throw FormatException before any connect attempt.
        SocketConnection.Instance.closeSocket();
        SocketData.Host = GameData.Instance.getCurrentConfig("server");
        SocketData.Port = Convert.ToInt32(GameData.Instance.getCurrentConfig("port"));
        this.connectSocket();
    }

    /// <summary>connects to the server, waits for client to get the actual connected or not</summary>
    public void connectSocket()
    {
        // The result of the attempt is not returned here. It arrives later through
        // socketConnectionCallback and is handled on a following Update.
        noConnection = false;
        SocketConnection.Instance.connectSocket(socketConnectionCallback, signalStrengthCallback);
    }

    /// <summary>
    /// Closes the websocket connection
    /// </summary>
    public void closeSocket()
    {
        // The ConnectionChecker is stopped before the socket closes, so heartbeat checking ends
        // together with the connection.
        this.stopHeartBeat();
        SocketConnection.Instance.closeSocket();
    }

    /// <summary>processes messages from server in order of received</summary>
    public void Update()
    {
        // Nothing is dequeued while the game is paused or a scene change is queued. Socket status
        // below is still handled in either case.
        if(!GameData.Instance.isGamePaused && !isSceneChangeQueue)
        {
            // Paused frames are drained first, one per Update, in every scene except the poker
            // game. There, received frames are processed while paused ones wait for
            // processAllPauseMessage. Example: in a lobby with 3 paused and 2 received frames, the
            // first three Updates handle the paused ones and the next two the received ones.
            if(pauseMessageList.Count > 0 && BaseController.Instance.currentSceneIndex != BaseController.GAME_POKER_INDEX)
            {
                processPauseMessage();
            }
            else if (receivedMessageList.Count > 0)
            {
                // This switch has only a default branch, so every scene takes the oldest frame.
                switch (BaseController.Instance.currentSceneIndex)
                {
                    default:
                        {
                            // The frame is removed only after parsing. parseTheMessage catches
                            // exceptions from its handlers, so a frame whose handling throws is
                            // still removed and not retried each Update.
                            Frame frame = receivedMessageList[0];
                            parseTheMessage(frame);
                            receivedMessageList.RemoveAt(0);
                        }
                        break;
                }
            }
        }

        // Connect and disconnect handling is deferred to here, so it runs inside Update rather
        // than inside the socket callback.
        if(socketStatus != SocketData.SocketStatus.NIL)
        {
            handleSocketCallback();
        }
    }

    /// <summary>
    /// Handles only the oldest paused frame and does nothing on an empty list.
    /// </summary>
    private void processPauseMessage()
    {
        if(pauseMessageList.Count > 0)
        {
            Frame frame = pauseMessageList[0];
            parseTheMessage(frame);
            pauseMessageList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Drains every paused frame in one call, regardless of pause state, scene-change state or
    /// current scene.
    /// </summary>
    public void processAllPauseMessage()
    {
        while(pauseMessageList.Count > 0)
        {
            processPauseMessage();
        }
    }

    /// <summary>
    /// Handles only the oldest received frame and does nothing on an empty list.
    /// </summary>
    private void processResumeMessage()
    {
        if(receivedMessageList.Count > 0)
        {
            Frame frame = receivedMessageList[0];
            parseTheMessage(frame);
            receivedMessageList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Drains every received frame in one call, ignoring the pause and scene-change flags that
    /// Update checks.
    /// </summary>
    public void processAllResumeMessage()    
    {
        while(receivedMessageList.Count > 0)
        {
            processResumeMessage();
        }
    }

    public bool stopQueuingMessages
    {
        get
        {
            return _stopQueuingMessages;
        }
        set
        {
            _stopQueuingMessages = value;
        }
    }

    /// <summary>process all the pause messages before switching the scene</summary>
    public bool queueSceneChangeMessages
    {
        // Write-only. True stops Update from dequeuing until false is set again.
        set
        {
            isSceneChangeQueue = value;
        }
    }

    /// <summary>when the network call back - to queue the messages</summary>
    public bool queueMessagesOnPause
    {
        // True moves all not-yet-processed frames, in order, to the end of pauseMessageList and
        // re-enables queuing after a network break. RummyMessageHandler.clearQueue(true) runs for
        // both true and false.
        set
        {
            if(value)
            {
                stopQueuingMessages = false;
                foreach(Frame frame in receivedMessageList)
                {
                    pauseMessageList.Add(frame);
                }
                receivedMessageList.Clear();
            }
            RummyMessageHandler.clearQueue( true );
        }
    }

    /// <summary>Send any message to the server</summary>
    public void sendMessage(AbstractMessage message)
    {
        // A receiverID of zero or less counts as unset. For example, a message built with 0 is
        // sent to GameData's current table id.
        if(message.receiverID <= 0)
        {
            message.receiverID = GameData.Instance.currTableID;
        }

        // Likewise, a playerID of zero or less is replaced by the logged-in player's id.
        if(message.playerID <= 0)
        {
            message.playerID = UserData.Instance.playerID;
        }

        byte[] byteArray = SocketUtil.stringToByteArray(message.toJSON());

        // The frame carries the classID, the receiver and the runtime class name alongside the
        // JSON bytes.
        Frame frame = new Frame(message.classID, message.receiverID, message.GetType().Name, byteArray);
        SocketConnection.Instance.sendMessage(frame);
    }

    /// <summary>calls when new message is received from the server</summary>
    public void messageReceiver(Frame frame)
    {
        // Called before the null check, so every arriving frame, keep-alives included, counts as a
        // response for the ConnectionChecker.
        ConnectionChecker.Instance.gotResponse();
        if(frame == null)
        {
            // Failures while reporting to Crashlytics are swallowed, so a null frame only ends
            // this call.
            try
            {
                Crashlytics.RecordCustomException("Frame is null", string.Empty, string.Empty);
            }
            catch (Exception)
            { }
            return;
        }

        switch (frame.classID)
        {
            // Keep-alive frames serve only to mark the connection as alive and are not queued.
            case MessageServices.CMD_KEEP_ALIVE:
            case MessageServices.CMD_KEEP_ALIVE_RES:
                break;
            // Force-token details are stored immediately, bypassing both queues and the pause
            // state.
            case MessageServices.CMD_FORCE_TOKEN_DETAILS:
                GameData.Instance.setSocketMessage(getMessage<ForceTokenDetails>(frame));
                break;
            default:
                // While paused, the frame goes through messageQueueHandling, which may drop it or
                // add it to pauseMessageList. Otherwise it is appended for Update to process in
                // arrival order.
                if(GameData.Instance.isGamePaused)
                {
                    frame.setReceivedTime();
                    messageQueueHandling(frame);
                }
                else
                {
                    receivedMessageList.Add(frame);
                }
                break;
        }
    }

    /// <summary>call when app is resume and game is on farame and internet is connected</summary>
    public void startAutoReconnect()
    {
        // Acts only after a disconnect that had autoReconnect off. It turns autoReconnect on so
        // later disconnects use the 1 s timer instead of setting noConnection.
        if(noConnection)
        {
            SocketData.autoReconnect = true;
            connectSocket();
        }
    }

    /// <summary>
    /// set login processing of messages
    /// set true - when login with fb or guest login
    /// set false - after login
    /// user could be in between the games or not
    /// called @ GameController
    /// </summary>
    public bool loginFlow
    {
        // While true, parseTheMessage sends every frame to LoginFlowUtil and skips all scene
        // handlers. clearData also resets it to false.
        set
        {
            this.isLoginFlow = value;
        }
    }

    /// <summary>
    /// Deserializes a raw JSON string. No frame timing is copied here.
    /// </summary>
    public static T getMessage<T>(string message) where T : AbstractMessage
    {
        return JsonConvert.DeserializeObject<T>(message, new JavaWrapper());
    }

    /// <summary>
    /// Besides deserializing, this copies the frame's receivedTimeDiff into the message and writes
    /// the concrete type name back to frame.messageName. That name is what the processed-message
    /// logs print.
    /// </summary>
    public static T getMessage<T>(Frame frame) where T : AbstractMessage
    {
        T frameMessage = JsonConvert.DeserializeObject<T>(frame.message, new JavaWrapper());
        frameMessage.receivedTimeDiff = frame.receivedTimeDiff;
        frame.messageName = frameMessage.GetType().Name;
        return frameMessage;
    }

    /// <summary>
    /// Clears only the received list and the login flag. Paused frames and the other flags are
    /// kept.
    /// </summary>
    public void clearData()
    {
        receivedMessageList.Clear();
        isLoginFlow = false;
    }

    /// <summary> check whether to pause incoming messages if game is resumed and call the registered methods</summary>
    private void messageQueueHandling(Frame frame)
    {
        frame.setReceivedTime();
        // A network break discards earlier paused frames, keeps only itself, and stops further
        // queuing. Example: with [A, B] paused, a break leaves [BREAK], and later frames are
        // dropped until queueMessagesOnPause is set to true.
        if(frame.classID == MessageServices.CMD_NETWORK_BREAK)
        {
            //Stop queuing all messages and process it as soon as it is resumed
            //Clear all the messages in the list
            stopQueuingMessages = true;
            pauseMessageList.Clear();
            pauseMessageList.Add(frame);
        }

        if(stopQueuingMessages)
        {
            return;
        }
        // In the three game scenes, the game's own handler receives the frame and the list and
        // decides what to add. Every other scene keeps each frame.
        switch(BaseController.Instance.currentSceneIndex)
        {
            case BaseController.GAME_TEENPATTI_INDEX:
                TeenpattiMessageHandler.handleGamePause(frame, pauseMessageList);
                break;
            case BaseController.GAME_RUMMY_INDEX:
                RummyMessageHandler.handleGamePause(frame, pauseMessageList);
                break;
            case BaseController.GAME_POKER_INDEX:
                PokerMessageHandler.handleGamePause(frame, pauseMessageList);
                break;
            default:
                pauseMessageList.Add(frame);
                break;
        }
    }

    /// <summary>
    /// True while any paused frame still waits to be processed.
    /// </summary>
    public bool isFlushingOutMessages
    {
        get
        {
            return pauseMessageList.Count > 0;
        }
    }

    /// <summary>
    /// Signal strength changes are accepted and ignored.
    /// </summary>
    private void signalStrengthCallback(SignalStrengthLogic.SignalStrengthStates state)
    {
    }

    /// <summary>
    /// Only records the status. The reaction happens on the next Update through
    /// handleSocketCallback.
    /// </summary>
    private void socketConnectionCallback(SocketData.SocketStatus status)
    {
        this.socketStatus = status;
    }

    private void handleSocketCallback()
    {
        // Each status is consumed once and reset to NIL. The exception is ERROR with no internet,
        // which stays set so connectionLost is called again on every Update until the status
        // changes.
        bool reset = true;
        switch(this.socketStatus)
        {
            case SocketData.SocketStatus.OPEN:
                onSocketConnect();
                break;
            case SocketData.SocketStatus.CLOSED:
                onSocketDisconnect();
                break;
            case SocketData.SocketStatus.ERROR:
                // An error while the network is reachable leaves the socket untouched and is
                // simply cleared.
                if (Application.internetReachability == NetworkReachability.NotReachable) {
                    reset = false;
                    SocketConnection.Instance.connectionLost();
                }
                break;
            case SocketData.SocketStatus.NIL:
                break;
        }

        if(reset)
        {
            this.socketStatus = SocketData.SocketStatus.NIL;
        }
    }

    /// <summary>calls when client is successfully connected to the server</summary>
    private void onSocketConnect()
    {
        showLog("onSocketConnect");
        // The receiver delegate is registered on every successful connect, so incoming frames
        // reach messageReceiver through the singleton.
        SocketConnection.Instance.setMessageReceiverDelegate(Instance.messageReceiver);
        startHeartBeat();
        //dismissDisonnectionpopup
        if(DisconnectionPopup.getInstance(false) != null)
        {
            // The popup is dismissed only when the check above finds one already present.
            DisconnectionPopup.getInstance(true).dismiss();
        }

        LoginFlowUtil.Instance.onSocketConnect();
    }

    /// <summary>calls when client is disconnected from server or when unable to connect</summary>
    private void onSocketDisconnect()
    {
        showLog("onSocketDisconnect");
        ViewUtils.netConnected = false;
        stopHeartBeat();
        // With auto reconnect, connectSocket runs once after 1 s. Without it, noConnection lets
        // startAutoReconnect reconnect later.
        if (SocketData.autoReconnect)
        {
            autoReconnectTimer.Start();
        }
        else
        {
            noConnection = true;
        }
        LoginFlowUtil.Instance.onSocketDisconnect();
        // closeSocket stops the heartbeat again and closes the socket after LoginFlowUtil has been
        // told of the disconnect.
        closeSocket();

        // REFRESH is shown when the game is paused or auto reconnect is off, RECONNECT otherwise.
        // Example: autoReconnect true and not paused gives RECONNECT.
        DisconnectionPopup.DisconnectionStates state = (ViewUtils.gamePaused || !SocketData.autoReconnect) ? DisconnectionPopup.DisconnectionStates.REFRESH : DisconnectionPopup.DisconnectionStates.RECONNECT;
        DisconnectionPopup.getInstance(true).setState(state);
    }

    /// <summary>start sending heartbeat to server to check if connection is still alive and send network detail to server else disconnect from server</summary>
    public void startHeartBeat()
    {
        try
        {
            HeartBeatRequest hb = new HeartBeatRequest();
            // The heartbeat frame is built once, with receiver -1, and reused by the
            // ConnectionChecker.
            Frame frame = new Frame(hb.classID, -1, hb.GetType().Name, SocketUtil.stringToByteArray(hb.toJSON()));
            short hbToDecideServerDeath = 15;
            // This works out to 15 * 100 = 1500. It is passed with 5 and the prebuilt frame to the
            // ConnectionChecker.
            short interval = (short)(hbToDecideServerDeath * 100);
            ConnectionChecker.Instance.initialize(interval, 5, frame);
            ConnectionChecker.Instance.startInternetChecker();
        }
        catch (Exception e)
        {
            // Failures are logged only, so a connect still completes without heartbeat checking.
            showLog("startHeartBeat Error : " + e.Message + "\n" + e.StackTrace);
        }
    }

    private void stopHeartBeat()
    {
        ConnectionChecker.Instance.stopInternetChecker();
    }

    /// <summary> called to fetch the message from the registered message controller</summary>
    private void parseTheMessage(Frame frame)
    {
        try
        {
            // Every frame's raw message is handed to MessageBank first. Errors there are ignored
            // so routing below still runs.
            MessageBank.Instance.setSocketMessage(frame.classID, frame.message);
        }
        catch (Exception)
        {
        }
        try
        {
            if (isLoginFlow)
            {
                LoginFlowUtil.Instance.receivedMessage(frame);
            }
            else
            {
                // Only a default branch exists, so every frame outside the login flow goes to
                // processSceneMessage.
                switch (frame.classID)
                {
                    default:
                        processSceneMessage(frame);
                        break;
                }

            }
        } catch(Exception e)
        {
            // Exceptions from any handler end here and are logged with the frame's classID, so
            // they never reach Update.
            if(frame != null && e != null)
            {
                ParentController.showLog("ERROR IN PARSING MESSAGE " + frame.classID + " :\n" + e.Message + "\n" + e.StackTrace);
            }
        }
    }

    /// <summary>process the messages which is common to game scene and lobby scene</summary>
    private void processSceneMessage(Frame frame)
    {
        ParentController parentController = ParentController.Instance;
        // The listed class ids leave the busy cursor as it is. Any other frame turns it off unless
        // a scene change is queued.
        bool hidePopupLayer = true;
        switch(frame.classID)
        {
            case MessageServices.CMD_MAIN_LOBBY_RES:
            case MessageServices.CMD_DAILY_BONUS:
            case MessageServices.CMD_NOTIFY_RES:
            case MessageServices.CMD_CPP_WHEELLIST_RES:
            case MessageServices.CMD_SPIN_WINNING_PATH_RES:
                hidePopupLayer = false;
                break;
        }

        if(!isSceneChangeQueue && hidePopupLayer)
        {
            PopupLayer.Instance.enableBusyCursor = false;
        }

        // Stays true only for frames handled in this method. Forwarded frames are logged by the
        // handler that takes them.
        bool isSceneProcessed = true;
        switch (frame.classID)
        {
            case MessageServices.CMD_AB_FEATURES:
                ABFeatures abFeatures = getMessage<ABFeatures>(frame);
                GameData.Instance.setSocketMessage(abFeatures);
                parentController.onABFeatures( abFeatures );
                break;

            case MessageServices.CMD_ZAPR_DETAILS:
                ZaprDetails zaprDetails = getMessage<ZaprDetails>( frame );
                GameData.Instance.setSocketMessage( zaprDetails );
                break;

            case MessageServices.CMD_HS_COND_LIST:
                GameData.Instance.setSocketMessage( getMessage<RummyHSCondList>( frame ) );
                break;

            case MessageServices.CMD_JACKPOT_DETAIL_LIST:
                GameData.Instance.setSocketMessage( getMessage<JackpotWinnerDetails>( frame ) );
                break;

            case MessageServices.CMD_PAYMENT_SHOPLIST_RES:
                CommonMessage.PaymentShopResponse paymentShopResponse = getMessage<CommonMessage.PaymentShopResponse>(frame);
                parentController.onPaymentShopResponse(paymentShopResponse);
                break;

            case MessageServices.CMD_EARN_CHIPS_RES:
                EarnChipsResponse earnChipsResponse = getMessage<EarnChipsResponse>(frame);
                parentController.onEarnChipsResponse(earnChipsResponse);
                break;

            case MessageServices.CMD_VERIFY_CODE_RES:
                VerifyCodeResponse codeResponse = getMessage<VerifyCodeResponse>(frame);
                parentController.onVerifyCodeResponse(codeResponse);
                break;

            case MessageServices.CMD_INVITE_TO_EARN_BONUS_RES:
                InviteBounsResponse inviteBonusResp = getMessage<InviteBounsResponse>(frame);
                parentController.ShowToastOfSuccessfulInvite(inviteBonusResp);
                break;
            
            case MessageServices.CMD_PROMO_STR_MSG:
                PromotionalStoreMessage promoStrMsg = getMessage<PromotionalStoreMessage>(frame);
                parentController.onPromoStrMsg(promoStrMsg);
                break;

            case MessageServices.CMD_ACCOUNT_DETAILS_RES:
                AccountDetailResponse accDetailRes = getMessage<AccountDetailResponse>(frame);
                GameData.Instance.setSocketMessage(accDetailRes);
                parentController.handleAccDetResponse(accDetailRes);
                AppsFlyer_init.instance.trackReturningPlayer(accDetailRes.dayReturnCount);
                break;

            case MessageServices.CMD_LOBBY_LIST_RES:
                LobbyItemList lobbyItemList = getMessage<LobbyItemList>(frame);
                GameData.Instance.setSocketMessage(lobbyItemList);
                parentController.onLobbyList(lobbyItemList);
                break;

            case MessageServices.CMD_PAYMENT_INIT_RES:
                CommonMessage.PaymentInitResponse paymentInitResponse = getMessage<CommonMessage.PaymentInitResponse>(frame);
                parentController.onPaymentInitResponse(paymentInitResponse);
                break;

            case MessageServices.CMD_PAYMENT_COMPLETE_RES:
                CommonMessage.PaymentCompleteResponse paymentCompleteResponse = getMessage<CommonMessage.PaymentCompleteResponse>(frame);
                parentController.onPaymentCompleteResponse(paymentCompleteResponse);
                break;

            case MessageServices.CMD_GET_ALL_TEMPLATE_RES:
                GameData.Instance.setSocketMessage(getMessage<GetAllTemplateResponse>(frame));
                break;

            case MessageServices.CMD_CONTEXT_DEAL_CONFIG_RES:
                DealContextConfig dealContextConfig = getMessage<DealContextConfig>(frame);
                parentController.handleContextualdeal(dealContextConfig);
                break;

            case MessageServices.CMD_CONTEXT_DEAL_LIST_RES:
                Debug.Log("Receieved Deal List : " + frame.message);
                DealList dealList = getMessage<DealList>(frame);
                parentController.onContextualDealList(dealList);
                break;

            case MessageServices.CMD_ADHOC_MSG_RES:
                AdhocMessageResponse adhocMessageRes = getMessage<AdhocMessageResponse>(frame);
                GameData.Instance.setSocketMessage(adhocMessageRes);
                parentController.handleAdhocRes();
                break;

            case MessageServices.CMD_TARGET_CONTEXT_DEAL_CONFIG_RES:
                TargetDealConfigResponse response = getMessage<TargetDealConfigResponse>(frame);
                // The received value is added to the current local time in milliseconds (Ticks /
                // 10,000). A value of 60000 therefore becomes an instant one minute after arrival.
                response.dealExpiryTime = response.dealExpiryTime + (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
                GameData.Instance.setSocketMessage(response);
                parentController.handleTargetDeal();
                break;

            case MessageServices.CMD_MULTI_LOGIN_REQ:
                Dictionary<string, object> multiLoginLogoutData = new Dictionary<string, object>();
                multiLoginLogoutData.Add(GamePlayConstants.ISMULTIPLELOGIN, true);
                // A multi-login request logs the user out with ISMULTIPLELOGIN set to true.
                LoginHandler.Instance.logoutUser(multiLoginLogoutData);
                break;

            case MessageServices.CMD_ERROR:
                ErrorDet error = getMessage<ErrorDet>(frame);
                // Only errorCode 1 logs out, passing the error and the user's id and first name.
                // Any other code is consumed without action.
                if(error.errorCode == 1)
                {
                    Dictionary<string, object> errorLogoutData = new Dictionary<string, object>();
                    errorLogoutData.Add(MessageServices.CMD_ERROR + string.Empty, error);
                    errorLogoutData.Add(GamePlayConstants.NFBID + string.Empty, CommonLibrary.UserData.Instance.appScopedFbUserID);
                    errorLogoutData.Add(GamePlayConstants.NFBNAME + string.Empty, CommonLibrary.UserData.Instance.firstName);
                    LoginHandler.Instance.logoutUser(errorLogoutData, true);
                }
                break;

            case MessageServices.CMD_CLAIM_BONUS_NO_LIMIT_RES:
                ClaimNoLimitBonusResponse claimResponse = getMessage<ClaimNoLimitBonusResponse>(frame);
                GameData.Instance.setSocketMessage(claimResponse);
                parentController.handleClaimNoLimitBonusResponse();
                break;

            case MessageServices.CMD_BOOT_NO_LIMIT_RES:
                NLBootResponse bootResponse = getMessage<NLBootResponse>(frame);
                parentController.handleNLBootRes(bootResponse);
                break;

            case MessageServices.CMD_PRE_DEFINED_MSG_REQ:
                PredefinedMsgResponse predefinedMsgResponse = getMessage<PredefinedMsgResponse>(frame);
                GameData.Instance.setSocketMessage(predefinedMsgResponse);
                break;

            case MessageServices.CMD_TOURNAMENT_DETAILS_RES:
                TournamentResponse tournamentResponse = getMessage<TournamentResponse>(frame);
                parentController.onTournamentResponse(tournamentResponse);
                break;

            case MessageServices.CMD_CP_VIDEO_AD_RES:
                VideoToShowResponse videoToShowResponse = getMessage<VideoToShowResponse>(frame);
                LobbyParentController.Instance.ShowVideoResponse(videoToShowResponse);
                break;

            case MessageServices.CMD_CP_VIDEO_COMPLETE_AD_RES:
                AdvVideoCompleteResponse videoCompleteResponse = getMessage<AdvVideoCompleteResponse>(frame);
                VideoAdHandler.instance.ShowVideoCompleteResponse(videoCompleteResponse);
                break;

            case MessageServices.CMD_MEGA_BONUS_DETAILS_RES:
                MegaBonusDetails megaBonusDetails = getMessage<MegaBonusDetails>(frame);
                // The raw time left is kept in GameData before it is turned into an absolute local
                // time in milliseconds, as with deal expiry.
                GameData.Instance.megaBonusOriginalTimeLeft = megaBonusDetails.timeLeft;
                megaBonusDetails.timeLeft = megaBonusDetails.timeLeft + (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
                GameData.Instance.setSocketMessage(megaBonusDetails);
                ParentController.Instance.megaBonusDetailsHandler(megaBonusDetails);
                // A new mega bonus resets the four played and notification flags. Otherwise only
                // the new-info-shown flag is cleared.
                if (megaBonusDetails.isNew)
                {
                    LocalStorageUtility.storeLocally("isMegaFirstGamePlayed", false);
                    LocalStorageUtility.storeLocally("isMegaBonusStartNotifScheduled", false);
                    LocalStorageUtility.storeLocally("isMegaBonus1HrLeftNotifScheduled", false);
                    LocalStorageUtility.storeLocally("isMegaBonusCollectNotifScheduled", false);
                } else
                {
                    LocalStorageUtility.storeLocally("isMegaBonusNewInfoShown", false);
                }

                // The flag makes this run once, on the first counted game. It runs again only
                // after a new bonus resets the flag.
                if (megaBonusDetails.currentGCount == 1 && !LocalStorageUtility.getBooleanValue("isMegaFirstGamePlayed"))
                {
                    LocalStorageUtility.storeLocally("isMegaFirstGamePlayed", true);

                    TrackingData notificationTrackingData = TrackingData.Instance;
                    notificationTrackingData.setSt1(TrackingConstants.NOTIFICATIONS);
                    notificationTrackingData.setSt2(TrackingConstants.REMINDER_NO_PLAY_MEGABONUS_2);
                    // The local time string has its spaces replaced by underscores before it is
                    // tracked.
                    notificationTrackingData.setSt3(string.Empty + System.DateTime.Now.ToString().Replace(" ", "_"));
                    notificationTrackingData.setName(TrackingConstants.TE_NOTIFICATION_CANCELLED);
                    TrackingUtility.getInstance().trackAction(notificationTrackingData);
                    MegaBonusNotification.Instance.CancelMegaBonusStartNotif();
                }
                break;

            case MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES:
                MegaBonusNotifDetails megaBonusNotifDetails = getMessage<MegaBonusNotifDetails>(frame);
                GameData.Instance.setSocketMessage(megaBonusNotifDetails);
                ParentController.Instance.setMegaBonusNotifications(megaBonusNotifDetails);
                break;

            case MessageServices.CMD_MEGA_BONUS_CS_RES:
                MegaBonusClaimResponse megaBonusClaimResponse = getMessage<MegaBonusClaimResponse>(frame);
                // After the claim is handled, the collect reminder is recorded as cancelled and
                // its notification is cancelled.
                ParentController.Instance.megaBonusClaimResponseHandler(megaBonusClaimResponse);

                TrackingData trackingData = TrackingData.Instance;
                trackingData.setSt1(TrackingConstants.NOTIFICATIONS);
                trackingData.setSt2(TrackingConstants.REMINDER_COLLECT_MEGABONUS);
                trackingData.setSt3(string.Empty + System.DateTime.Now.ToString().Replace(" ", "_"));
                trackingData.setName(TrackingConstants.TE_NOTIFICATION_CANCELLED);
                TrackingUtility.getInstance().trackAction(trackingData);
                MegaBonusNotification.Instance.CancelMegaBonusCollectNotif();
                break;

            default:
                isSceneProcessed = false;
                // Frames not handled here continue to the lobby or game handlers for the current
                // scene.
                processSceneSpecificMessages(frame);
                break;
        }

        if (isSceneProcessed)
        {
            showLog("processedSceneMessage : " + frame.messageName + " : " + frame.message);
        }
    }

    /// <summary>process messages specific to game or lobby scenes</summary>
    private void processSceneSpecificMessages(Frame frame)
    {
        // Lobby scene indexes go to lobby handling and game indexes to game handling. A frame
        // arriving in any other scene is dropped without a log.
        switch (BaseController.Instance.currentSceneIndex)
        {
            case BaseController.GAME_MAINLOBBY_INDEX:
            case BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX:
            case BaseController.GAME_POINTRUMMYLOBBY_INDEX:
            case BaseController.GAME_POKERLOBBY_INDEX:
                processLobbyMessages(frame);
                break;
            case BaseController.GAME_TEENPATTI_INDEX:
            case BaseController.GAME_RUMMY_INDEX:
            case BaseController.GAME_POKER_INDEX:
                processGameMessages(frame);
                break;
        }
    }

    /// <summary>process all the messages in lobby scene</summary>
    private void processLobbyMessages(Frame frame)
    {
        LobbyParentController lpc = LobbyParentController.Instance;
        bool isProcessed = true;
        switch (frame.classID)
        {
            case MessageServices.CMD_MAIN_LOBBY_RES:
                {
                    UCMainLobbyResponse mainLobbyResponse = getMessage<UCMainLobbyResponse>(frame);
                    // lastbonustime is turned into an absolute local time in milliseconds, in the
                    // same way as the deal expiry above.
                    mainLobbyResponse.lastbonustime = mainLobbyResponse.lastbonustime + (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond);
                    GameData.Instance.setSocketMessage(mainLobbyResponse);
                    GameData.Instance.isDropDownEnabled = mainLobbyResponse.storedropdown;
                    GameData.Instance.isNewStoreSkin = mainLobbyResponse.storeSkin;
                    GameData.Instance.isMegaBonusEnabled = mainLobbyResponse.megaBonusEnabled;
                    // After storing the response and its store and mega-bonus flags, the main
                    // lobby scene is loaded.
                    BaseController.SwitchScene(BaseController.GAME_MAINLOBBY_INDEX);
                }
                break;

            case MessageServices.CMD_CLAIM_DETAIL_RES:
                ClaimDetailResponse claimDetailResponse = getMessage<ClaimDetailResponse>(frame);
                lpc.onClaimDetailResponse(claimDetailResponse);
                break;

            // This request echo is consumed with no action and still logged as processed.
            case MessageServices.CMD_MAIN_LOBBY_REQ:
                break;

            case MessageServices.CMD_ACCOUNT_CONVERSION_RES:
                CommonAccountUxResponse commonAccountUxResp = getMessage<CommonAccountUxResponse>(frame);
                LobbyParentController.Instance.showConversionPopup(commonAccountUxResp);
                break;
                
            case MessageServices.CMD_POPUP_LIST_RES:
                showLog("AutoRateUs processLobbyMessages : popupList");
                PopupList popupList = getMessage<PopupList>(frame);
                showLog("AutoRateUs processLobbyMessages : popupList = " + popupList);
                // Popups are skipped while a game switch is in progress.
                if (!GameData.Instance.isSwitchGame)
                {
                    lpc.showAutoRateUsPopup(popupList);
                    
                    // Adding BCSpecific config check for inviteFriends
                    UCMainLobbyResponse response = GameData.Instance.getSocketMessage<CommonMessage.UCMainLobbyResponse>();
                    // The invite-friends popup depends on the cached main lobby response. With no
                    // response cached, it is not shown.
                    if (response != null && response.inviteFriendEnabled == true)
                        lpc.showAutoInviteFriendPopup(popupList);
                    
                    // The same frame is deserialized a second time, as an InviteFriendBonusPopup.
                    InviteFriendBonusPopup inviteFriendBonus = getMessage<InviteFriendBonusPopup>(frame);
                    lpc.showInviteFriendBonusPopup(inviteFriendBonus);
                }

                break;

            case MessageServices.CMD_LOBBY_BONUS_RES:
                InviteFriendBonusPopup inviteFriendBonusPopup = getMessage<InviteFriendBonusPopup>(frame);
                lpc.showInviteFriendBonusPopup(inviteFriendBonusPopup);
                break;

            case MessageServices.CMD_RETURNING_BONUS_RES:
                CommonMessage.ReturningBonusResponse bonusResponse = getMessage<ReturningBonusResponse>(frame);
                showLog("RETURNINGBONUSRESPONSE : MessageHandler @@@@@@@@@@@ ~~~~~~~~~~ " + bonusResponse);
                GameData.Instance.setSocketMessage(bonusResponse);
                // Storing false lets the returning-bonus popup be shown again for this response.
                LocalStorageUtility.storeLocally(GamePlayConstants.RETURNING_BONUS_POPUP_SHOWN, false);
                break;

            default:
                isProcessed = false;
                processIndividualLobbyMessages(frame);
                break;
        }
        if(isProcessed)
        {
            showLog("processedLobbyMessages : " + frame.messageName + " : " + frame.message);
        }
    }

    /// <summary>process messages in game scenes</summary>
    private void processGameMessages(Frame frame)
    {
        // Chat is handled here for all three game scenes. Every other frame goes to the current
        // game's own handler.
        GameParentController gameParentController = GameParentController.Instance;
        bool isProcessed = true;
        switch (frame.classID)
        {
            case MessageServices.CMD_CHAT_RES:
                gameParentController.showChatMessage(getMessage<ChatResponse>(frame));
                break;

            default:
                isProcessed = false;
                processIndividualGameMessages(frame);
                break;
        }
        if (isProcessed)
        {
            showLog("processedGameMessages : " + frame.messageName + " : " + frame.message);
        }
    }

    /// <summary>process all the individual game messages</summary>
    private void processIndividualGameMessages(Frame frame)
    {
        // Only the three game scenes have handlers. In any other scene the frame is dropped.
        switch (BaseController.Instance.currentSceneIndex)
        {
            case BaseController.GAME_TEENPATTI_INDEX:
                TeenpattiMessageHandler.processGameMessages(frame);
                break;
            case BaseController.GAME_RUMMY_INDEX:
                RummyMessageHandler.processGameMessages(frame);
                break;
            case BaseController.GAME_POKER_INDEX:
				PokerMessageHandler.processGameMessages(frame);
                break;
        }
    }

    /// <summary>process all the individual lobby messages</summary>
    private void processIndividualLobbyMessages(Frame frame)
    {
        // The main lobby and the three game lobbies each have their own handler. Any other scene
        // drops the frame.
        switch (BaseController.Instance.currentSceneIndex)
        {
            case BaseController.GAME_MAINLOBBY_INDEX:
                processMainLobbyMessages(frame);
                break;
            case BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX:
                TeenpattiMessageHandler.processLobbyMessages(frame);
                break;
            case BaseController.GAME_POINTRUMMYLOBBY_INDEX:
                RummyMessageHandler.processLobbyMessages(frame);
                break;
            case BaseController.GAME_POKERLOBBY_INDEX:
				PokerMessageHandler.processLobbyMessages(frame);
                break;
        }
    }

    /// <summary>all the messages in main lobby scene</summary>
    private void processMainLobbyMessages(Frame frame)
    {
        // Every frame that reaches here is logged as unprocessed. The empty switch handles none of
        // them.
        showLog("Unprocessed Message in Main Lobby : " + frame.classID + " : " + frame.message);
        switch(frame.classID)
        {
        }
    }

    /// <summary>prints the log with date and time and class name</summary>
    private void showLog(string log)
    {
        // Blank or whitespace-only text is not logged. The time format gives entries like
        // "3:07:09:042 PM".
        if(log.Trim().Length > 0)
        {
            ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + log);
        }
    }
}

using System;
using System.Collections.Generic;
using CommonLibrary;
using RummyMessage;

/// <summary>
/// Handles the frames of the rummy lobby and table scenes that MessageHandler leaves to the game.
/// </summary>
public static class RummyMessageHandler
{
    private const string CLASSNAME = "RummyMessageHandler";

    /// <summary>
    /// Rummy keeps no queue of its own: its frames are handled in the order MessageHandler gives
    /// them.
    /// </summary>
    public static void clearQueue(bool b)
    {
    }

    /// <summary>Every frame that comes while the game is paused is kept for the resume.</summary>
    public static void handleGamePause(Frame frame, List<Frame> pauseMessageList)
    {
        pauseMessageList.Add(frame);
    }

    /// <summary>
    /// The setup names the table (its receiverID) and deals this player's hand; the tournament's
    /// player list shows this player's result. Both are kept in GameData.
    /// </summary>
    public static void processGameMessages(Frame frame)
    {
        bool isProcessed = true;
        switch (frame.classID)
        {
            case MessageServices.CMD_RUMMY_GAME_SETUP:
                GameSetup gameSetup = MessageHandler.getMessage<GameSetup>(frame);
                GameData.Instance.setSocketMessage(gameSetup);
                GameData.Instance.currTableID = gameSetup.receiverID;
                RummyGameController.Instance.onGameSetup(gameSetup);
                break;

            case MessageServices.CMD_RUMMY_TRN_PLAYER_LIST:
                TrnPlayerList trnPlayerList = MessageHandler.getMessage<TrnPlayerList>(frame);
                GameData.Instance.setSocketMessage(trnPlayerList);
                RummyGameController.Instance.onTrnPlayerList(trnPlayerList);
                break;

            case MessageServices.CMD_RUMMY_SWITCH_POPUP_RES:
                SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
                GameData.Instance.setSocketMessage(switchPopUp);
                SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
                GamePlayUtils.Instance.showSwitchOffer(false, switchPopUp.showPopUp, switchPopUp.autoclosure);
                break;

            default:
                isProcessed = false;
                showLog("Unprocessed Message in Rummy Game : " + frame.classID + " : " + frame.message);
                break;
        }
        if (isProcessed)
        {
            showLog("processedGameMessages : " + frame.messageName + " : " + frame.message);
        }
    }

    /// <summary>A switch offer (autoclosure in ms) is kept, and shown when showPopUp is 1; any other frame is only logged.</summary>
    public static void processLobbyMessages(Frame frame)
    {
        if (frame.classID == MessageServices.CMD_RUMMY_SWITCH_POPUP_RES)
        {
            SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
            GameData.Instance.setSocketMessage(switchPopUp);
            SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
            GamePlayUtils.Instance.showSwitchOffer(true, switchPopUp.showPopUp, switchPopUp.autoclosure);
            return;
        }
        showLog("Unprocessed Message in Rummy Lobby : " + frame.classID + " : " + frame.message);
    }

    private static void showLog(string log)
    {
        ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + log);
    }
}

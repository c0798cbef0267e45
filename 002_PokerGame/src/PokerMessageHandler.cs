using System.Collections.Generic;
using CommonLibrary;
using PokerMessage;

/// <summary>
/// Handles the frames of the poker lobby and table scenes.
/// </summary>
public static class PokerMessageHandler
{
    private const string CLASSNAME = "PokerMessageHandler : ";

    /// <summary>
    /// A table frame that comes while the game is paused waits in the pause queue.
    /// </summary>
    public static void handleGamePause(Frame frame, List<Frame> pauseMessageList)
    {
        pauseMessageList.Add(frame);
    }

    /// <summary>
    /// Routes each table frame to the part of the table that shows it. A turn is the local player's
    /// own when the last turn notice named them; any other turn only offers the pre-selections.
    /// </summary>
    public static void processGameMessages(Frame frame)
    {
        PokerGameController controller = PokerGameController.Instance;
        switch (frame.classID)
        {
            case MessageServices.CMD_POKER_GAME_SETUP:
                GameSetup gameSetup = MessageHandler.getMessage<GameSetup>(frame);
                GameData.Instance.setSocketMessage(gameSetup);
                controller.startGame(gameSetup);
                break;

            case MessageServices.CMD_POKER_TABLE_INFO:
                TableInfo tableInfo = MessageHandler.getMessage<TableInfo>(frame);
                GameData.Instance.setSocketMessage(tableInfo);
                GameData.Instance.currTableID = tableInfo.receiverID;
                controller.bottomBar.updateInfoBar(tableInfo);
                controller.bottomBar.showInfoBar(true);
                controller.bottomBar.showTableId(tableInfo.receiverID);
                break;

            case MessageServices.CMD_POKER_GAME_PLAY_NOTIF:
                GamePlayNotif gamePlayNotif = MessageHandler.getMessage<GamePlayNotif>(frame);
                GameData.Instance.setSocketMessage(gamePlayNotif);
                controller.bottomBar.startPlayerTurn(gamePlayNotif, gamePlayNotif.playTimeout);
                break;

            case MessageServices.CMD_POKER_GAME_PLAY_TURN:
                GamePlayTurn gamePlayTurn = MessageHandler.getMessage<GamePlayTurn>(frame);
                bool isActualTurn = GameData.Instance.getSocketMessage<GamePlayNotif>().playingUser == UserData.Instance.playerID;
                controller.bottomBar.handleGamePlayTurn(gamePlayTurn, isActualTurn);
                break;

            // A player's action, as the server took it: that player's turn is over.
            case MessageServices.CMD_POKER_GAME_PLAY:
                GamePlayMessage gamePlayMessage = MessageHandler.getMessage<GamePlayMessage>(frame);
                controller.GetPokerSeat().getPlayerViewFromPlayerID(gamePlayMessage.playerID).setTurn(false, 0);
                if (gamePlayMessage.playerID == UserData.Instance.playerID)
                {
                    controller.bottomBar.updateServerResponse(PokerGameData.Instance.getButtonFromActionType(gamePlayMessage.actionType));
                }
                break;

            case MessageServices.CMD_POKER_BOARD_CARDS:
                controller.tableCards.ThrowCards(MessageHandler.getMessage<BoardCards>(frame).cards, true);
                break;

            case MessageServices.CMD_POKER_SHOW_DOWN:
                ShowDown showDown = MessageHandler.getMessage<ShowDown>(frame);
                GameData.Instance.setSocketMessage(showDown);
                controller.showDown(showDown);
                break;

            case MessageServices.CMD_POKER_SWITCH_POPUP_RES:
                SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
                GameData.Instance.setSocketMessage(switchPopUp);
                SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
                GamePlayUtils.Instance.showSwitchOffer(false, switchPopUp.showPopUp, switchPopUp.autoclosure);
                break;

            default:
                showLog("unprocessed " + frame.classID + " : " + frame.message);
                return;
        }
        showLog(frame.messageName + " : " + frame.message);
    }

    /// <summary>A switch offer (autoclosure in ms) is kept, and shown when showPopUp is 1.</summary>
    public static void processLobbyMessages(Frame frame)
    {
        if (frame.classID == MessageServices.CMD_POKER_SWITCH_POPUP_RES)
        {
            SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
            GameData.Instance.setSocketMessage(switchPopUp);
            SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
            GamePlayUtils.Instance.showSwitchOffer(true, switchPopUp.showPopUp, switchPopUp.autoclosure);
        }
    }

    private static void showLog(string msg)
    {
        ParentController.showLog(CLASSNAME + msg);
    }
}

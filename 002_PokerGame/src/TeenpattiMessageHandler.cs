/*
 * Routes each decoded frame by its class ID. At the table, table info, game setup, plays and turns
 * go to TeenpattiGameController, and switch offers go to the popup helpers. In the lobby, only
 * table info and switch offers are acted on. Table info, game setup and switch offers are stored
 * in GameData first, because other code reads them back later.
 */
using System.Collections.Generic;
using CommonLibrary;
using TeenpattiMessage;

/// <summary>
/// Handles the frames of the teen patti lobby and table scenes.
/// </summary>
public static class TeenpattiMessageHandler
{
    /// <summary>While paused every frame is kept: on resume the table plays them in order.</summary>
    public static void handleGamePause(Frame frame, List<Frame> pauseMessageList)
    {
        pauseMessageList.Add(frame);
    }

    public static void processGameMessages(Frame frame)
    {
        // Instance casts the active controller with as, so it is null when the active controller
        // is not the teen patti one.
        TeenpattiGameController controller = TeenpattiGameController.Instance;
        switch (frame.classID)
        {
            case MessageServices.CMD_TP_TABLE_INFO:
                TableInfo tableInfo = MessageHandler.getMessage<TableInfo>(frame);
                // Stored before onTableInfo runs, so the latest TableInfo is what GameData holds.
                GameData.Instance.setSocketMessage(tableInfo);
                controller.onTableInfo(tableInfo);
                break;
            case MessageServices.CMD_TP_GAME_SETUP:
                GameSetup gameSetup = MessageHandler.getMessage<GameSetup>(frame);
                // Stored before onGameSetup runs: onGamePlay later reads this GameSetup's jokers
                // when the local player's SEE opens their cards.
                GameData.Instance.setSocketMessage(gameSetup);
                controller.onGameSetup(gameSetup);
                break;
            case MessageServices.CMD_TP_GAME_PLAY:
                // Plays and turns are not stored; they only update the views through the
                // controller.
                controller.onGamePlay(MessageHandler.getMessage<GamePlayMessage>(frame));
                break;
            case MessageServices.CMD_TP_GAME_PLAY_TURN:
                controller.onGamePlayTurn(MessageHandler.getMessage<GamePlayTurn>(frame));
                break;
            case MessageServices.CMD_TP_SWITCH_POPUP_RES:
                SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
                GameData.Instance.setSocketMessage(switchPopUp);
                SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
                // false marks the offer as shown at the table; processLobbyMessages passes true
                // for the same message.
                GamePlayUtils.Instance.showSwitchOffer(false, switchPopUp.showPopUp, switchPopUp.autoclosure);
                break;
            default:
                ParentController.showLog("TeenpattiMessageHandler : unprocessed : " + frame.classID + " : " + frame.message);
                // Unknown class IDs return here, so only handled frames reach the "processed" log
                // below.
                return;
        }
        ParentController.showLog("TeenpattiMessageHandler : processed : " + frame.messageName + " : " + frame.message);
    }

    /// <summary>
    /// The table the lobby joined opens with its players. A switch offer (autoclosure in ms) is kept, and shown when
    /// showPopUp is 1, as at the table.
    /// </summary>
    public static void processLobbyMessages(Frame frame)
    {
        if (frame.classID == MessageServices.CMD_TP_TABLE_INFO)
        {
            // Stored before the scene switch, because the table scene's onSceneLoad reads this
            // TableInfo back to seat the players.
            GameData.Instance.setSocketMessage(MessageHandler.getMessage<TableInfo>(frame));
            BaseController.SwitchScene(BaseController.GAME_TEENPATTI_INDEX);
        }
        else if (frame.classID == MessageServices.CMD_TP_SWITCH_POPUP_RES)
        {
            SwitchPopUpResponse switchPopUp = MessageHandler.getMessage<SwitchPopUpResponse>(frame);
            GameData.Instance.setSocketMessage(switchPopUp);
            SwitchPopUpResponseCommon.Instance.SetData(switchPopUp);
            GamePlayUtils.Instance.showSwitchOffer(true, switchPopUp.showPopUp, switchPopUp.autoclosure);
        }
    }
}

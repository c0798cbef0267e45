using CommonMessage;
using UnityEngine;

/// <summary>
/// Base of the table scene controllers (teen patti, rummy, poker).
/// </summary>
public class GameParentController : ParentController
{
    public MonoBehaviour megaBonusView;

    public static GameParentController Instance
    {
        get
        {
            return instance as GameParentController;
        }
    }

    /// <summary>
    /// Told when a table announcement shows or hides; nothing at these tables makes way for it.
    /// </summary>
    public void showingTableAnnouncement()
    {
    }

    /// <summary>
    /// The player leaves the table: the server is told, and the game's lobby, the scene before its
    /// table, opens.
    /// </summary>
    public void onExitToLobbyClicked()
    {
        sendToLobbyRequest();
        BaseController.SwitchScene((short)(BaseController.Instance.currentSceneIndex - 1));
    }

    /// <summary>The number of the game played at the table, from its setup; 0 before the first one.</summary>
    public long getGameNumber()
    {
        switch (GameData.Instance.gameId)
        {
            case GameConstants.GAME_NAME_TEENPATTI:
                TeenpattiMessage.GameSetup teenpattiSetup = GameData.Instance.getSocketMessage<TeenpattiMessage.GameSetup>();
                return teenpattiSetup != null ? teenpattiSetup.gameId : 0;
            case GameConstants.GAME_NAME_RUMMY:
                RummyMessage.GameSetup rummySetup = GameData.Instance.getSocketMessage<RummyMessage.GameSetup>();
                return rummySetup != null ? rummySetup.gameId : 0;
            case GameConstants.GAME_NAME_POKER:
                PokerMessage.GameSetup pokerSetup = GameData.Instance.getSocketMessage<PokerMessage.GameSetup>();
                return pokerSetup != null ? pokerSetup.gameId : 0;
        }
        return 0;
    }

    /// <summary>
    /// Asks to join a new table of the same stake; the new table's frames seat the player there, as
    /// after a join from the lobby.
    /// </summary>
    public void switchGameTable()
    {
        JoinTableRequest request = new JoinTableRequest();
        request.templateId = GameData.Instance.currTemplateID;
        MessageHandler.Instance.sendMessage(request);
    }

    /// <summary>Tells the server the player leaves this table for the lobby.</summary>
    public void sendToLobbyRequest()
    {
        MessageHandler.Instance.sendMessage(new ToLobbyRequest());
    }

    /// <summary>
    /// A chat line shows at the sender's seat: its typed text, else the text of the predefined
    /// message it names.
    /// </summary>
    public void showChatMessage(ChatResponse response)
    {
        string text = response.chatText;
        if (string.IsNullOrEmpty(text))
        {
            switch (GameData.Instance.gameId)
            {
                case GameConstants.GAME_NAME_RUMMY:
                    text = RummyGameData.Instance.getChatTemplateData(response.messageName);
                    break;
                case GameConstants.GAME_NAME_POKER:
                    text = PokerGameData.Instance.getChatTemplateData(response.messageName);
                    break;
                default:
                    text = TeenPattiGameData.Instance.getChatTemplateData(response.messageName);
                    break;
            }
        }
        showChatText(response.senderId, text);
    }

    /// <summary>Each table shows the text at that player's seat, when the player sits there.</summary>
    protected virtual void showChatText(long playerId, string text)
    {
    }
}

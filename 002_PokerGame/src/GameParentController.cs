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

    public void showingTableAnnouncement()
    {
    }

    public void onExitToLobbyClicked()
    {
    }

    public long getGameNumber()
    {
        return 0;
    }

    public void switchGameTable()
    {
    }

    public void sendToLobbyRequest()
    {
    }

    public void showChatMessage(ChatResponse response)
    {
    }
}

using CommonLibrary;
using CommonMessage;

/// <summary>
/// Teen patti action cards: force side show tokens and the hammer. The server sends
/// ForceTokenDetails only to the players who have the feature; the table's ForceTokensDisplay shows
/// the popups and sends the force side show.
/// </summary>
public class ActionCards
{
    private const string FORCE_SIDE_SHOW_ATTEMPTS = "forceSideShowAttempts_";

    private static readonly ActionCards instance = new ActionCards();

    public static ActionCards Instance
    {
        get
        {
            return instance;
        }
    }

    public void doForceSideShow()
    {
        TeenpattiGameController.Instance.forceTokensDisplay.doForceSideShow();
    }

    public void showPopup(string popupType)
    {
        TeenpattiGameController.Instance.forceTokensDisplay.showPopup(popupType, true, 0);
    }

    public bool isForceTokensAbEnabled()
    {
        return GameData.Instance.getSocketMessage<ForceTokenDetails>() != null;
    }

    /// <summary>How many force side shows this player has confirmed, kept on the device.</summary>
    public int getUserForceSideShowAttempts()
    {
        return LocalStorageUtility.getIntValue(FORCE_SIDE_SHOW_ATTEMPTS + UserData.Instance.playerID);
    }

    public void updateUserForceSideShowAttempts()
    {
        LocalStorageUtility.storeLocally(FORCE_SIDE_SHOW_ATTEMPTS + UserData.Instance.playerID, getUserForceSideShowAttempts() + 1);
    }
}

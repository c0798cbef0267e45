/// <summary>
/// Teen patti action cards: force side show tokens and the hammer.
/// </summary>
public class ActionCards
{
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
    }

    public void showPopup(string popupType)
    {
    }

    public bool isForceTokensAbEnabled()
    {
        return false;
    }

    public int getUserForceSideShowAttempts()
    {
        return 0;
    }

    public void updateUserForceSideShowAttempts()
    {
    }
}

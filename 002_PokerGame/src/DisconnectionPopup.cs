/// <summary>
/// The popup shown while the connection to the server is lost.
/// </summary>
public class DisconnectionPopup : BasePopup
{
    public enum DisconnectionStates
    {
        REFRESH,
        RECONNECT
    }

    public static DisconnectionPopup getInstance(bool create)
    {
        return null;
    }

    public void dismiss()
    {
    }

    public void setState(DisconnectionStates state)
    {
    }
}

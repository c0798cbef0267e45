/// <summary>
/// The local notifications of the mega bonus.
/// </summary>
public class MegaBonusNotification
{
    private static readonly MegaBonusNotification instance = new MegaBonusNotification();

    public static MegaBonusNotification Instance
    {
        get
        {
            return instance;
        }
    }

    public void CancelMegaBonusStartNotif()
    {
    }

    public void CancelMegaBonusCollectNotif()
    {
    }

    public void CancelAllLocalNotifs()
    {
    }
}

using CommonLibrary;

/// <summary>
/// The local notifications of the mega bonus.
/// </summary>
public class MegaBonusNotification
{
    private static readonly MegaBonusNotification instance = new MegaBonusNotification();

    /// <summary>
    /// The ids the native side files each reminder under; scheduling and cancelling must use the same one.
    /// </summary>
    public const string MEGA_BONUS_START_NOTIF_ID = "1001";
    public const string MEGA_BONUS_1HR_LEFT_NOTIF_ID = "1002";
    public const string MEGA_BONUS_COLLECT_NOTIF_ID = "1003";

    /// <summary>
    /// Stored flags that say a reminder is scheduled. Cancelling a reminder clears its flag.
    /// </summary>
    private const string START_NOTIF_SCHEDULED = "isMegaBonusStartNotifScheduled";
    private const string ONE_HR_LEFT_NOTIF_SCHEDULED = "isMegaBonus1HrLeftNotifScheduled";
    private const string COLLECT_NOTIF_SCHEDULED = "isMegaBonusCollectNotifScheduled";

    private readonly string CLASSNAME = "MegaBonusNotification";

    private MegaBonusNotification()
    {
    }

    public static MegaBonusNotification Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The "you have not played for the mega bonus yet" reminder.
    /// </summary>
    public void CancelMegaBonusStartNotif()
    {
        cancelNotif(MEGA_BONUS_START_NOTIF_ID, START_NOTIF_SCHEDULED);
    }

    /// <summary>
    /// The "collect your mega bonus" reminder.
    /// </summary>
    public void CancelMegaBonusCollectNotif()
    {
        cancelNotif(MEGA_BONUS_COLLECT_NOTIF_ID, COLLECT_NOTIF_SCHEDULED);
    }

    /// <summary>
    /// Every mega bonus reminder, scheduled or not.
    /// </summary>
    public void CancelAllLocalNotifs()
    {
        cancelNotif(MEGA_BONUS_START_NOTIF_ID, START_NOTIF_SCHEDULED);
        cancelNotif(MEGA_BONUS_1HR_LEFT_NOTIF_ID, ONE_HR_LEFT_NOTIF_SCHEDULED);
        cancelNotif(MEGA_BONUS_COLLECT_NOTIF_ID, COLLECT_NOTIF_SCHEDULED);
    }

    /// <summary>
    /// Cancels even when the flag says nothing is scheduled: a reminder from an earlier bonus may still be pending
    /// after a new bonus reset the flags. NativeCall does nothing on desktop.
    /// </summary>
    private void cancelNotif(string notifID, string scheduledFlag)
    {
        showLog("cancelNotif : notifID = " + notifID + " : wasScheduled = " + LocalStorageUtility.getBooleanValue(scheduledFlag));
        NativeCall.Instance.CancelLocalNotifis(notifID);
        LocalStorageUtility.storeLocally(scheduledFlag, false);
    }

    private void showLog(string msg)
    {
        ParentController.showLog(CLASSNAME + " : " + msg);
    }
}

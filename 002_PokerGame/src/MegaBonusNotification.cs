using System;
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

    /// <summary>st2 of the one-hour-left reminder, beside the two in TrackingConstants.</summary>
    private const string REMINDER_1HR_LEFT_MEGABONUS = "C_Reminder1HrLeftMB";

    private const long ONE_HOUR = 3600000;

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
    /// Schedules each reminder of the bonus that applies and is not scheduled yet: while no game is played, the start
    /// reminder at half the time left; while games are left, the one-hour-left reminder an hour before the end; once
    /// every game is played, the collect reminder an hour from now instead of the one-hour-left reminder.
    /// </summary>
    public void scheduleNotifs(CommonMessage.MegaBonusDetails details)
    {
        long timeLeft = details.timeLeft - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        if (details.currentGCount >= details.targetedGCount)
        {
            cancelNotif(MEGA_BONUS_1HR_LEFT_NOTIF_ID, ONE_HR_LEFT_NOTIF_SCHEDULED);
            scheduleNotif("Your Mega Bonus of " + details.bonusAmount + " chips is waiting. Collect it now!", ONE_HOUR, MEGA_BONUS_COLLECT_NOTIF_ID, COLLECT_NOTIF_SCHEDULED, TrackingConstants.REMINDER_COLLECT_MEGABONUS);
            return;
        }
        if (details.currentGCount == 0 && timeLeft > 0)
        {
            scheduleNotif("Play " + details.targetedGCount + " games of " + details.gameType + " and win " + details.bonusAmount + " chips!", timeLeft / 2, MEGA_BONUS_START_NOTIF_ID, START_NOTIF_SCHEDULED, TrackingConstants.REMINDER_NO_PLAY_MEGABONUS_2);
        }
        if (timeLeft > ONE_HOUR)
        {
            scheduleNotif("Only an hour left to complete your Mega Bonus!", timeLeft - ONE_HOUR, MEGA_BONUS_1HR_LEFT_NOTIF_ID, ONE_HR_LEFT_NOTIF_SCHEDULED, REMINDER_1HR_LEFT_MEGABONUS);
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

    /// <summary>
    /// Shows content in inMilliSeconds from now, unless the flag says it is scheduled already. NativeCall does nothing
    /// on desktop.
    /// </summary>
    private void scheduleNotif(string content, long inMilliSeconds, string notifID, string scheduledFlag, string trackingStr)
    {
        if (LocalStorageUtility.getBooleanValue(scheduledFlag))
        {
            return;
        }
        showLog("scheduleNotif : notifID = " + notifID + " : in ms = " + inMilliSeconds + " : " + content);
        NativeCall.Instance.ScheduleLocalNotification("Mega Bonus", content, "" + inMilliSeconds, notifID, trackingStr);
        LocalStorageUtility.storeLocally(scheduledFlag, true);
    }

    private void showLog(string msg)
    {
        ParentController.showLog(CLASSNAME + " : " + msg);
    }
}

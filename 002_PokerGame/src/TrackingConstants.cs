/// <summary>
/// Names of tracking events and of their st1/st2 fields.
/// </summary>
public static class TrackingConstants
{
	/// <summary>st1 of the events about local notifications.</summary>
	public const string NOTIFICATIONS = "ClientNotifications";

	/// <summary>st2: the "you have not played for the mega bonus yet" reminder.</summary>
	public const string REMINDER_NO_PLAY_MEGABONUS_2 = "C_ReminderNoPlayMB";

	/// <summary>st2: the "collect your mega bonus" reminder.</summary>
	public const string REMINDER_COLLECT_MEGABONUS = "C_ReminderCollectMB";

	/// <summary>Event name: a scheduled notification was cancelled.</summary>
	public const string TE_NOTIFICATION_CANCELLED = "NotificationCancelled";
}

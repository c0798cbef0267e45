using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Details for scheduling the mega-bonus notifications.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class MegaBonusNotifDetails : AbstractMessage
	{
		public MegaBonusNotifDetails () : base (MessageServices.CMD_MEGA_BONUS_NOTIF_DETAILS_RES, 0, 0)
		{
		}
	}
}

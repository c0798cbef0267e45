using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply once an invited friend earned the player a bonus.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class InviteBounsResponse : AbstractMessage
	{
		public InviteBounsResponse () : base (MessageServices.CMD_INVITE_TO_EARN_BONUS_RES, 0, 0)
		{
		}
	}
}

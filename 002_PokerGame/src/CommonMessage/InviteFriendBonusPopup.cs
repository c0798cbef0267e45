using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Invite-friend bonus to show in the lobby (a message, despite the name).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class InviteFriendBonusPopup : AbstractMessage
	{
		public InviteFriendBonusPopup () : base (MessageServices.CMD_LOBBY_BONUS_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tells the server the player leaves the table (the receiver) for the lobby.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ToLobbyRequest : AbstractMessage
	{
		public ToLobbyRequest () : base (MessageServices.CMD_TO_LOBBY_REQ, 0, 0)
		{
		}
	}
}

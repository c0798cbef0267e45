using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Lobby items of a game.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class LobbyItemList : AbstractMessage
	{
		public LobbyItemList () : base (MessageServices.CMD_LOBBY_LIST_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks for the main lobby; gid is the game (0 = main lobby) GameData.getUcMainLobbyRequest was given.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class UCMainLobbyRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }

		public UCMainLobbyRequest () : base (MessageServices.CMD_MAIN_LOBBY_REQ, 0, 0)
		{
		}
	}
}

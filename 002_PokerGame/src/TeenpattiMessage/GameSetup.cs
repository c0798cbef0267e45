using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// Setup of a teen patti game at the table.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }

		public GameSetup () : base (MessageServices.CMD_TP_GAME_SETUP, 0, 0)
		{
		}
	}
}

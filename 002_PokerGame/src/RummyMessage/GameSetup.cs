using Newtonsoft.Json;

namespace RummyMessage
{
	/// <summary>
	/// Setup of a rummy game at the table.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }

		public GameSetup () : base (MessageServices.CMD_RUMMY_GAME_SETUP, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// Setup of a poker game at the table.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }

		public GameSetup () : base (MessageServices.CMD_POKER_GAME_SETUP, 0, 0)
		{
		}
	}
}

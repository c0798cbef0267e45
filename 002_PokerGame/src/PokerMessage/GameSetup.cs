using System.Collections.Generic;
using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// Setup of a poker game at the table: the game and its players, in seat order.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }
		[JsonProperty (PropertyName = "players", Required = Required.Default)]
		public List<long> players { get; set; }

		public GameSetup () : base (MessageServices.CMD_POKER_GAME_SETUP, 0, 0)
		{
		}
	}
}

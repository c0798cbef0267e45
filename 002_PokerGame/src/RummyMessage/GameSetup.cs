using System.Collections.Generic;
using Newtonsoft.Json;

namespace RummyMessage
{
	/// <summary>
	/// Setup of a rummy game at the table, with the hand dealt to this player.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }
		/// <summary>
		/// The hand dealt to this player, in its groups: each card is its value, the number then the
		/// suit letter c, d, h or s ("13s", "1h"), or "j" for a printed joker.
		/// </summary>
		[JsonProperty (PropertyName = "handCards", Required = Required.Default)]
		public List<List<string>> handCards { get; set; }
		/// <summary>
		/// The wild joker: every card of its number is a joker in this game.
		/// </summary>
		[JsonProperty (PropertyName = "jokerCard", Required = Required.Default)]
		public string jokerCard { get; set; }

		public GameSetup () : base (MessageServices.CMD_RUMMY_GAME_SETUP, 0, 0)
		{
		}
	}
}

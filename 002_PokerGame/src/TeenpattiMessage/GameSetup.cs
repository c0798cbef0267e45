using System.Collections.Generic;
using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// A new teen patti game at the table: every seated player is dealt, starting after the dealer; jokers
	/// are the cards of this game that stand in for any card (one of a rank makes the whole rank jokers).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GameSetup : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public long gameId { get; set; }
		[JsonProperty (PropertyName = "dealerID", Required = Required.Default)]
		public long dealerID { get; set; }
		[JsonProperty (PropertyName = "jokers", Required = Required.Default)]
		public List<string> jokers { get; set; }

		public GameSetup () : base (MessageServices.CMD_TP_GAME_SETUP, 0, 0)
		{
		}
	}
}

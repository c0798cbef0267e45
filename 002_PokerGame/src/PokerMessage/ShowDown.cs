using System.Collections.Generic;
using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// The end of a hand: the winner, the pot won, and the cards of the winning hand.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ShowDown : AbstractMessage
	{
		[JsonProperty (PropertyName = "winnerID", Required = Required.Default)]
		public long winnerID { get; set; }
		[JsonProperty (PropertyName = "winAmount", Required = Required.Default)]
		public long winAmount { get; set; }
		[JsonProperty (PropertyName = "winningCards", Required = Required.Default)]
		public List<string> winningCards { get; set; }

		public ShowDown () : base (MessageServices.CMD_POKER_SHOW_DOWN, 0, 0)
		{
		}
	}
}

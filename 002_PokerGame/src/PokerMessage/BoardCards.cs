using System.Collections.Generic;
using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// The community cards dealt so far ("13s": number, then suit), sent again as each street is dealt.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class BoardCards : AbstractMessage
	{
		[JsonProperty (PropertyName = "cards", Required = Required.Default)]
		public List<string> cards { get; set; }

		public BoardCards () : base (MessageServices.CMD_POKER_BOARD_CARDS, 0, 0)
		{
		}
	}
}

using System.Collections.Generic;
using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// The local player's turn at a teen patti table; betAmounts[0] is the amount to bet; show and sideShow
	/// say whether those actions are open this turn.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GamePlayTurn : AbstractMessage
	{
		[JsonProperty (PropertyName = "betAmounts", Required = Required.Default)]
		public List<long> betAmounts { get; set; }
		[JsonProperty (PropertyName = "show", Required = Required.Default)]
		public bool show { get; set; }
		[JsonProperty (PropertyName = "sideShow", Required = Required.Default)]
		public bool sideShow { get; set; }

		public GamePlayTurn () : base (MessageServices.CMD_TP_GAME_PLAY_TURN, 0, 0)
		{
		}
	}
}

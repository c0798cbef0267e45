/*
 * Carries the choices for one turn. The handler does not store it; it passes it straight to the
 * bottom bar, together with whether the last stored turn notice named the local player, so the
 * same flags drive either a real turn or only the pre-selections.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// The local player's turn at a poker table: allowed actions, and betAmounts = [min, max, increment].
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GamePlayTurn : AbstractMessage
	{
		[JsonProperty (PropertyName = "callValue", Required = Required.Default)]
		public long callValue { get; set; }
		[JsonProperty (PropertyName = "allInValue", Required = Required.Default)]
		public long allInValue { get; set; }
		[JsonProperty (PropertyName = "betAmounts", Required = Required.Default)]
		public List<long> betAmounts { get; set; }
		/// <summary>
		/// Each flag's name matches an entry of PokerGameData's ACTION_BUTTONS, whose index is the
		/// ActionType the bar sends.
		/// </summary>
		[JsonProperty (PropertyName = "fold", Required = Required.Default)]
		public bool fold { get; set; }
		[JsonProperty (PropertyName = "check", Required = Required.Default)]
		public bool check { get; set; }
		[JsonProperty (PropertyName = "call", Required = Required.Default)]
		public bool call { get; set; }
		[JsonProperty (PropertyName = "raise", Required = Required.Default)]
		public bool raise { get; set; }
		[JsonProperty (PropertyName = "bet", Required = Required.Default)]
		public bool bet { get; set; }
		[JsonProperty (PropertyName = "allIn", Required = Required.Default)]
		public bool allIn { get; set; }

		public GamePlayTurn () : base (MessageServices.CMD_POKER_GAME_PLAY_TURN, 0, 0)
		{
		}
	}
}

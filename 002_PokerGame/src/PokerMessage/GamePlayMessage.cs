using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// The player's action at a poker table (receiverID = table).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GamePlayMessage : AbstractMessage
	{
		[JsonProperty (PropertyName = "actionType", Required = Required.Default)]
		public int actionType { get; set; }
		[JsonProperty (PropertyName = "betAmount", Required = Required.Default)]
		public long betAmount { get; set; }

		public GamePlayMessage () : base (MessageServices.CMD_POKER_GAME_PLAY, 0, 0)
		{
		}
	}
}

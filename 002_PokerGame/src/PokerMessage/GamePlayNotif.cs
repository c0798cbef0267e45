using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// Whose turn it is at a poker table, the turn time in ms, and the bet.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GamePlayNotif : AbstractMessage
	{
		[JsonProperty (PropertyName = "playingUser", Required = Required.Default)]
		public long playingUser { get; set; }
		[JsonProperty (PropertyName = "playTimeout", Required = Required.Default)]
		public long playTimeout { get; set; }
		[JsonProperty (PropertyName = "betAmount", Required = Required.Default)]
		public long betAmount { get; set; }

		public GamePlayNotif () : base (MessageServices.CMD_POKER_GAME_PLAY_NOTIF, 0, 0)
		{
		}
	}
}

using System.Collections.Generic;
using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// The player's action at a teen patti table (receiverID = table); from the server, the action of the
	/// player playerID, with the other player of a side show (targetID) and, to its player, the cards a SEE opens.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GamePlayMessage : AbstractMessage
	{
		[JsonProperty (PropertyName = "actionType", Required = Required.Default)]
		public int actionType { get; set; }
		[JsonProperty (PropertyName = "betAmount", Required = Required.Default)]
		public long betAmount { get; set; }
		[JsonProperty (PropertyName = "targetID", Required = Required.Default)]
		public long targetID { get; set; }
		[JsonProperty (PropertyName = "cards", Required = Required.Default)]
		public List<string> cards { get; set; }

		public GamePlayMessage () : base (MessageServices.CMD_TP_GAME_PLAY, 0, 0)
		{
		}
	}
}

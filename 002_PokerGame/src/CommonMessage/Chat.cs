using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Chat line sent from a table: typed text, or a predefined message by id and name.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class Chat : AbstractMessage
	{
		[JsonProperty (PropertyName = "recipientId", Required = Required.Default)]
		public long recipientId { get; set; }
		[JsonProperty (PropertyName = "chatText", Required = Required.Default)]
		public string chatText { get; set; }
		[JsonProperty (PropertyName = "messageId", Required = Required.Default)]
		public int messageId { get; set; }
		[JsonProperty (PropertyName = "messageName", Required = Required.Default)]
		public string messageName { get; set; }
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public int gameId { get; set; }

		public Chat () : base (MessageServices.CMD_CHAT, 0, 0)
		{
		}
	}
}

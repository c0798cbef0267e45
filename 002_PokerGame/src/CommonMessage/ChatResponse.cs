using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Chat line delivered to a table; it carries the same fields as Chat, with the sender.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ChatResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "senderId", Required = Required.Default)]
		public long senderId { get; set; }
		[JsonProperty (PropertyName = "chatText", Required = Required.Default)]
		public string chatText { get; set; }
		[JsonProperty (PropertyName = "messageId", Required = Required.Default)]
		public int messageId { get; set; }
		[JsonProperty (PropertyName = "messageName", Required = Required.Default)]
		public string messageName { get; set; }
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public int gameId { get; set; }

		public ChatResponse () : base (MessageServices.CMD_CHAT_RES, 0, 0)
		{
		}
	}
}

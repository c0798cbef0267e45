using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks for a seat at a table of the template chosen in a lobby; the table's setup follows.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class JoinTableRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "templateId", Required = Required.Default)]
		public int templateId { get; set; }

		public JoinTableRequest () : base (MessageServices.CMD_JOIN_TABLE_REQ, 0, 0)
		{
		}
	}
}

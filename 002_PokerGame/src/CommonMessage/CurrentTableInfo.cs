using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The table the player is still seated at, if any (tableId 0 = none), and its game id.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class CurrentTableInfo : AbstractMessage
	{
		[JsonProperty (PropertyName = "tableId", Required = Required.Default)]
		public long tableId { get; set; }
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }

		public CurrentTableInfo () : base (MessageTypes.CURRENT_TABLE_INFO, 0, 0)
		{
		}
	}
}

using System.Collections.Generic;
using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// A teen patti table: chaal and pot limits, its id and the players seated; receiverID is the table.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TableInfo : AbstractMessage
	{
		[JsonProperty (PropertyName = "chaalLimit", Required = Required.Default)]
		public long chaalLimit { get; set; }
		[JsonProperty (PropertyName = "potLimit", Required = Required.Default)]
		public long potLimit { get; set; }
		[JsonProperty (PropertyName = "tableID", Required = Required.Default)]
		public long tableID { get; set; }
		[JsonProperty (PropertyName = "players", Required = Required.Default)]
		public List<TablePlayer> players { get; set; }

		public TableInfo () : base (MessageServices.CMD_TP_TABLE_INFO, 0, 0)
		{
		}
	}
}

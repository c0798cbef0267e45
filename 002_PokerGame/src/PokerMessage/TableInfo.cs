using Newtonsoft.Json;

namespace PokerMessage
{
	/// <summary>
	/// A poker table: small blind (jackpotValue) and buy-in range; receiverID is the table.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TableInfo : AbstractMessage
	{
		[JsonProperty (PropertyName = "jackpotValue", Required = Required.Default)]
		public long jackpotValue { get; set; }
		[JsonProperty (PropertyName = "minBuyin", Required = Required.Default)]
		public long minBuyin { get; set; }
		[JsonProperty (PropertyName = "maxBuyin", Required = Required.Default)]
		public long maxBuyin { get; set; }

		public TableInfo () : base (MessageServices.CMD_POKER_TABLE_INFO, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// A player seated at a teen patti table (element of TableInfo.players); seat is the server's seat, 0 to 4.
	/// </summary>
	public class TablePlayer
	{
		[JsonProperty (PropertyName = "seat", Required = Required.Default)]
		public int seat { get; set; }
		[JsonProperty (PropertyName = "playerID", Required = Required.Default)]
		public long playerID { get; set; }
		[JsonProperty (PropertyName = "name", Required = Required.Default)]
		public string name { get; set; }
		[JsonProperty (PropertyName = "chips", Required = Required.Default)]
		public long chips { get; set; }
	}
}

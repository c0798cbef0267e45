/*
 * Server message describing one stake: blinds, buy-in range, ante and seat count, read through the
 * JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// One table template (stake) of a lobby.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TemplateDetailResponse : AbstractMessage
	{
		/// <summary>
		/// The same kind of id that JoinTableRequest sends as templateId.
		/// </summary>
		[JsonProperty (PropertyName = "templateId", Required = Required.Default)]
		public int templateId { get; set; }
		[JsonProperty (PropertyName = "smallBlind", Required = Required.Default)]
		public long smallBlind { get; set; }
		/// <summary>
		/// minBuyin and maxBuyin are longs; both read 0 if the server leaves them out.
		/// </summary>
		[JsonProperty (PropertyName = "minBuyin", Required = Required.Default)]
		public long minBuyin { get; set; }
		[JsonProperty (PropertyName = "maxBuyin", Required = Required.Default)]
		public long maxBuyin { get; set; }
		/// <summary>
		/// ante is an int, while the other amounts are longs.
		/// </summary>
		[JsonProperty (PropertyName = "ante", Required = Required.Default)]
		public int ante { get; set; }
		[JsonProperty (PropertyName = "maxPlayer", Required = Required.Default)]
		public int maxPlayer { get; set; }

		public TemplateDetailResponse () : base (MessageServices.CMD_TEMPLATE_DETAIL_RES, 0, 0)
		{
		}
	}
}

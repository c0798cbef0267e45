/*
 * Server message describing one deal offer; Json.NET hands it to the JavaWrapper converter, and
 * each field is keyed by its JsonProperty name.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// A contextual deal to show: images, chips, prices, product and auto-close time in ms.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class DealContextConfig : AbstractMessage
	{
		[JsonProperty (PropertyName = "header", Required = Required.Default)]
		public string header { get; set; }
		[JsonProperty (PropertyName = "message", Required = Required.Default)]
		public string message { get; set; }
		[JsonProperty (PropertyName = "badgeMessage", Required = Required.Default)]
		public string badgeMessage { get; set; }
		/// <summary>
		/// Chips, offerPrice and price are longs; absent keys leave 0, since no property is
		/// required.
		/// </summary>
		[JsonProperty (PropertyName = "chips", Required = Required.Default)]
		public long chips { get; set; }
		[JsonProperty (PropertyName = "offerPrice", Required = Required.Default)]
		public long offerPrice { get; set; }
		[JsonProperty (PropertyName = "price", Required = Required.Default)]
		public long price { get; set; }
		/// <summary>
		/// Milliseconds, per the class summary; 0 when the key is missing.
		/// </summary>
		[JsonProperty (PropertyName = "autoCloser", Required = Required.Default)]
		public long autoCloser { get; set; }
		[JsonProperty (PropertyName = "prodId", Required = Required.Default)]
		public int prodId { get; set; }
		/// <summary>
		/// Kept as a long, unlike the int prodId.
		/// </summary>
		[JsonProperty (PropertyName = "dealId", Required = Required.Default)]
		public long dealId { get; set; }

		public DealContextConfig () : base (MessageServices.CMD_CONTEXT_DEAL_CONFIG_RES, 0, 0)
		{
		}
	}
}

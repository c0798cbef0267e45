using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The store's receipt of a paid product, for the server to credit.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentCompleteRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "prodId", Required = Required.Default)]
		public int prodId { get; set; }
		[JsonProperty (PropertyName = "orderId", Required = Required.Default)]
		public string orderId { get; set; }
		[JsonProperty (PropertyName = "purchaseToken", Required = Required.Default)]
		public string purchaseToken { get; set; }

		public PaymentCompleteRequest () : base (MessageServices.CMD_PAYMENT_COMPLETE_REQ, 0, 0)
		{
		}
	}
}

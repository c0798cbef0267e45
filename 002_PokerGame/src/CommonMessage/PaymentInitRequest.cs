using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks the server to start the purchase of a product.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentInitRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "prodId", Required = Required.Default)]
		public int prodId { get; set; }

		public PaymentInitRequest () : base (MessageServices.CMD_PAYMENT_INIT_REQ, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The server's go-ahead for the purchase of a product from the store.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentInitResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "prodId", Required = Required.Default)]
		public int prodId { get; set; }

		public PaymentInitResponse () : base (MessageServices.CMD_PAYMENT_INIT_RES, 0, 0)
		{
		}
	}
}

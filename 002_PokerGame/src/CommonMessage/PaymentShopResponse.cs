using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The shop's list of products.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentShopResponse : AbstractMessage
	{
		public PaymentShopResponse () : base (MessageServices.CMD_PAYMENT_SHOPLIST_RES, 0, 0)
		{
		}
	}
}

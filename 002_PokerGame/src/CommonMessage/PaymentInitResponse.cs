using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply to the start of a purchase.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentInitResponse : AbstractMessage
	{
		public PaymentInitResponse () : base (MessageServices.CMD_PAYMENT_INIT_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply once a purchase completed.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentCompleteResponse : AbstractMessage
	{
		public PaymentCompleteResponse () : base (MessageServices.CMD_PAYMENT_COMPLETE_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The chips credited for a purchase, and the offer chips on top of them.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentCompleteResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "chips", Required = Required.Default)]
		public long chips { get; set; }
		[JsonProperty (PropertyName = "offerChips", Required = Required.Default)]
		public long offerChips { get; set; }

		public PaymentCompleteResponse () : base (MessageServices.CMD_PAYMENT_COMPLETE_RES, 0, 0)
		{
		}
	}
}

/*
 * A message type with no fields, tied to CMD_PROMO_STR_MSG and the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Promotional store message.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PromotionalStoreMessage : AbstractMessage
	{
		public PromotionalStoreMessage () : base (MessageServices.CMD_PROMO_STR_MSG, 0, 0)
		{
		}
	}
}

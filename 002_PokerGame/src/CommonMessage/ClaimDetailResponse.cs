/*
 * A reply message with no fields of its own, read through the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply to Claim.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ClaimDetailResponse : AbstractMessage
	{
		public ClaimDetailResponse () : base (MessageServices.CMD_CLAIM_DETAIL_RES, 0, 0)
		{
		}
	}
}

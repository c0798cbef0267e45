/*
 * Server reply with the player's chip stack, force tokens, time duration and returning-day count,
 * read through the JSON property names below.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The player's account: chip stack, force tokens and returning-day count.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class AccountDetailResponse : AbstractMessage
	{
		/// <summary>
		/// The JSON names must match the server's keys exactly, including this spelling, or the
		/// value is left at zero.
		/// </summary>
		[JsonProperty (PropertyName = "chipsStck", Required = Required.Default)]
		public long chipsStck { get; set; }
		[JsonProperty (PropertyName = "forceToken", Required = Required.Default)]
		public long forceToken { get; set; }
		[JsonProperty (PropertyName = "timeduration", Required = Required.Default)]
		public long timeduration { get; set; }
		[JsonProperty (PropertyName = "dayReturnCount", Required = Required.Default)]
		public int dayReturnCount { get; set; }

		public AccountDetailResponse () : base (MessageServices.CMD_ACCOUNT_DETAILS_RES, 0, 0)
		{
		}
	}
}

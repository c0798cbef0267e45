/*
 * Carries the server's no-limit bonus reply as a JSON message: the JavaWrapper converter reads and
 * writes it, and each property is bound to the JSON key of its own name.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// State of the no-limit bonus: games counted, whether it can be claimed, and its chips.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ClaimNoLimitBonusResponse : AbstractMessage
	{
		/// <summary>
		/// Required.Default lets any of these keys be absent, which leaves its property at false or
		/// 0.
		/// </summary>
		[JsonProperty (PropertyName = "nolimitBonusEnabled", Required = Required.Default)]
		public bool nolimitBonusEnabled { get; set; }
		[JsonProperty (PropertyName = "gcount", Required = Required.Default)]
		public int gcount { get; set; }
		[JsonProperty (PropertyName = "bonusEnable", Required = Required.Default)]
		public bool bonusEnable { get; set; }
		[JsonProperty (PropertyName = "showpopup", Required = Required.Default)]
		public bool showpopup { get; set; }
		[JsonProperty (PropertyName = "chips", Required = Required.Default)]
		public long chips { get; set; }

		public ClaimNoLimitBonusResponse () : base (MessageServices.CMD_CLAIM_BONUS_NO_LIMIT_RES, 0, 0)
		{
		}
	}
}

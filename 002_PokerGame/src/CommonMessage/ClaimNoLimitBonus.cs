/*
 * A request message carrying a game id and a chips type, written through the JavaWrapper
 * converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Claims the no-limit bonus of a game.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ClaimNoLimitBonus : AbstractMessage
	{
		/// <summary>
		/// Neither field is required, so a missing key leaves 0.
		/// </summary>
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }
		[JsonProperty (PropertyName = "chipstype", Required = Required.Default)]
		public int chipstype { get; set; }

		public ClaimNoLimitBonus () : base (MessageServices.CMD_CLAIM_BONUS_NO_LIMIT, 0, 0)
		{
		}
	}
}

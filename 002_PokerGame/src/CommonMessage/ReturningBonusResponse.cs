using System.Collections.Generic;
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The returning-player bonus of each day, and which day the player is on.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ReturningBonusResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "returningBonusInfo", Required = Required.Default)]
		public List<ReturningBonusInfo> returningBonusInfo { get; set; }
		[JsonProperty (PropertyName = "dayCounter", Required = Required.Default)]
		public int dayCounter { get; set; }

		public ReturningBonusResponse () : base (MessageServices.CMD_RETURNING_BONUS_RES, 0, 0)
		{
		}
	}
}

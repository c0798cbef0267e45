using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// A targeted deal; dealExpiryTime arrives as ms left.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TargetDealConfigResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "dealExpiryTime", Required = Required.Default)]
		public long dealExpiryTime { get; set; }

		public TargetDealConfigResponse () : base (MessageServices.CMD_TARGET_CONTEXT_DEAL_CONFIG_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// A/B feature switches of this player, stored and read by the lobby and the play buttons.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ABFeatures : AbstractMessage
	{
		[JsonProperty (PropertyName = "nlButtonLook", Required = Required.Default)]
		public bool nlButtonLook { get; set; }
		[JsonProperty (PropertyName = "endGameCount", Required = Required.Default)]
		public int endGameCount { get; set; }
		[JsonProperty (PropertyName = "forceTokenSale", Required = Required.Default)]
		public bool forceTokenSale { get; set; }
		[JsonProperty (PropertyName = "exchangeRate", Required = Required.Default)]
		public long exchangeRate { get; set; }

		public ABFeatures () : base (MessageServices.CMD_AB_FEATURES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Force-token details, sent to the players who have force tokens; stored as soon as it arrives: the
	/// tokens a force side show takes, how many a day are allowed, and for how many force side shows the
	/// confirmation popup is asked.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ForceTokenDetails : AbstractMessage
	{
		[JsonProperty (PropertyName = "requiredTokens", Required = Required.Default)]
		public int requiredTokens { get; set; }
		[JsonProperty (PropertyName = "maxForceShowsADay", Required = Required.Default)]
		public int maxForceShowsADay { get; set; }
		[JsonProperty (PropertyName = "confirmPopupAttempts", Required = Required.Default)]
		public int confirmPopupAttempts { get; set; }

		public ForceTokenDetails () : base (MessageServices.CMD_FORCE_TOKEN_DETAILS, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks for the player's account details (chips, tokens, bonus time) in the game gid; the
	/// answer is AccountDetailResponse.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class AccountDetailRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }

		public AccountDetailRequest () : base (MessageServices.CMD_ACCOUNT_DETAILS_REQ, 0, 0)
		{
		}
	}
}

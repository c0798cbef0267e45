using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks for the account conversion information.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class CommonAccountUxRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "type", Required = Required.Default)]
		public int type { get; set; }

		public CommonAccountUxRequest () : base (MessageServices.CMD_ACCOUNT_CONVERSION_REQ, 0, 0)
		{
		}
	}
}

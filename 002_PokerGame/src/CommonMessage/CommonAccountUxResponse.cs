using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply to CommonAccountUxRequest; shown as the conversion popup.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class CommonAccountUxResponse : AbstractMessage
	{
		public CommonAccountUxResponse () : base (MessageServices.CMD_ACCOUNT_CONVERSION_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply to a code verification.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class VerifyCodeResponse : AbstractMessage
	{
		public VerifyCodeResponse () : base (MessageServices.CMD_VERIFY_CODE_RES, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Force-token details; stored as soon as it arrives.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ForceTokenDetails : AbstractMessage
	{
		public ForceTokenDetails () : base (MessageServices.CMD_FORCE_TOKEN_DETAILS, 0, 0)
		{
		}
	}
}

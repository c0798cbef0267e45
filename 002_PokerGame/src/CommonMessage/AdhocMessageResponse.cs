using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Ad-hoc message from the server; stored and shown by the lobby.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class AdhocMessageResponse : AbstractMessage
	{
		public AdhocMessageResponse () : base (MessageServices.CMD_ADHOC_MSG_RES, 0, 0)
		{
		}
	}
}

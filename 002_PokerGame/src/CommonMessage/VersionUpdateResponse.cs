using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tells the client a newer version is available.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class VersionUpdateResponse : AbstractMessage
	{
		public VersionUpdateResponse () : base (MessageTypes.VERSION_UPDATE_RESPONSE, 0, 0)
		{
		}
	}
}

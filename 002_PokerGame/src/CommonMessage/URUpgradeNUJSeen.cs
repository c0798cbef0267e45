using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tells the server the Ultimate Rummy upgrade notice was seen.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class URUpgradeNUJSeen : AbstractMessage
	{
		public URUpgradeNUJSeen () : base (MessageServices.CMD_UR_UPGRADE_NUJ_SEEN, 0, 0)
		{
		}
	}
}

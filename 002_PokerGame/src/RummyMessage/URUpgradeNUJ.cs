using Newtonsoft.Json;

namespace RummyMessage
{
	/// <summary>
	/// Ultimate Rummy upgrade notice for a new user.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class URUpgradeNUJ : AbstractMessage
	{
		public URUpgradeNUJ () : base (MessageServices.CMD_UR_UPGRADE_NUJ, 0, 0)
		{
		}
	}
}

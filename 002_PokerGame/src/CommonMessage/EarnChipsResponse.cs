using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply listing the ways to earn chips.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class EarnChipsResponse : AbstractMessage
	{
		public EarnChipsResponse () : base (MessageServices.CMD_EARN_CHIPS_RES, 0, 0)
		{
		}
	}
}

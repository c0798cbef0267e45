using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Zapr details; stored only.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ZaprDetails : AbstractMessage
	{
		public ZaprDetails () : base (MessageServices.CMD_ZAPR_DETAILS, 0, 0)
		{
		}
	}
}

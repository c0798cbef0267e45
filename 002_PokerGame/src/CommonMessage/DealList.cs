using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// List of contextual deals.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class DealList : AbstractMessage
	{
		public DealList () : base (MessageServices.CMD_CONTEXT_DEAL_LIST_RES, 0, 0)
		{
		}
	}
}

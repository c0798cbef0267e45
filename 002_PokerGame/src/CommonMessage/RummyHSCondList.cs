/*
 * Fieldless message bound to CMD_HS_COND_LIST, serialized through the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Rummy hand-strength conditions.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class RummyHSCondList : AbstractMessage
	{
		public RummyHSCondList () : base (MessageServices.CMD_HS_COND_LIST, 0, 0)
		{
		}
	}
}

/*
 * A server message with no fields of its own, read through the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// No-limit boot information.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class NLBootResponse : AbstractMessage
	{
		public NLBootResponse () : base (MessageServices.CMD_BOOT_NO_LIMIT_RES, 0, 0)
		{
		}
	}
}

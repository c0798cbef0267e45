using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tells the client the server is down for maintenance.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class DownTimePage : AbstractMessage
	{
		public DownTimePage () : base (FrameWork.AppID.DISCONNECTION_PAGE, 0, 0)
		{
		}
	}
}

using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Heartbeat. ConnectionChecker sends it over and over, and the server sends it back under the same id, which LoginFlowUtil reads as FrameWork.AppID.HEART_BEAT.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class HeartBeatRequest : AbstractMessage
	{
		public HeartBeatRequest () : base (FrameWork.AppID.HEART_BEAT, 0, 0)
		{
		}
	}
}

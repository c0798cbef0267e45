using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Which rewarded video to show.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class VideoToShowResponse : AbstractMessage
	{
		public VideoToShowResponse () : base (MessageServices.CMD_CP_VIDEO_AD_RES, 0, 0)
		{
		}
	}
}

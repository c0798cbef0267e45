using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply once a rewarded video was watched to the end.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class AdvVideoCompleteResponse : AbstractMessage
	{
		public AdvVideoCompleteResponse () : base (MessageServices.CMD_CP_VIDEO_COMPLETE_AD_RES, 0, 0)
		{
		}
	}
}

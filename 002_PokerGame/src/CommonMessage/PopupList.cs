using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Popups the lobby should show (rate us, invite friends).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PopupList : AbstractMessage
	{
		public PopupList () : base (MessageServices.CMD_POPUP_LIST_RES, 0, 0)
		{
		}
	}
}

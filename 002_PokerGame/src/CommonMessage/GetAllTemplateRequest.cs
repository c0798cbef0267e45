using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Asks for the table templates (stakes) of the game gid; the answer is GetAllTemplateResponse.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GetAllTemplateRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }

		public GetAllTemplateRequest () : base (MessageServices.CMD_GET_ALL_TEMPLATE_REQ, 0, 0)
		{
		}
	}
}

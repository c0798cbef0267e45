/*
 * The reply to GetAllTemplateRequest: the table templates, read from JSON through JavaWrapper
 * under CMD_GET_ALL_TEMPLATE_RES.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// All table templates (stakes) of the lobbies.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GetAllTemplateResponse : AbstractMessage
	{
		/// <summary>
		/// May be null when the JSON has no templateList.
		/// </summary>
		[JsonProperty (PropertyName = "templateList", Required = Required.Default)]
		public List<TemplateDetailResponse> templateList { get; set; }

		public GetAllTemplateResponse () : base (MessageServices.CMD_GET_ALL_TEMPLATE_RES, 0, 0)
		{
		}
	}
}

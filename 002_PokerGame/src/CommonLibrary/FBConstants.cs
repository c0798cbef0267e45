/*
 * Names Facebook user fields and request strings as shared constants, so profile fields can be
 * read from Graph API responses by these keys.
 */
namespace CommonLibrary {
	public class FBConstants {
		//  -------------------FB Constants-------------------
		public const string ID = "id";
		public const string EMAIL = "email";
		public const string NAME = "name";
		public const string FIRST_NAME = "first_name";
		public const string LAST_NAME = "last_name";
		public const string GENDER = "gender";
		public const string LINK = "link";
		public const string TIMEZONE = "timezone";
		public const string BUSINESS_TOKEN = "token_for_business";

		/// <summary>
		/// Graph API path for the current user, asking for exactly the nine fields named by the
		/// constants above.
		/// </summary>
		public const string FB_ME_REQUEST = "/me?fields=id,email,name,first_name,last_name,gender,link,timezone,token_for_business";
		public const string APP_REQUESTS = "apprequests";
		public const string ERROR = "error";
		//----- end FB Constants------
	}
}

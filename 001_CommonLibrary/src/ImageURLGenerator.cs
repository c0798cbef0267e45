/*
 * Builds image URLs: a square profile picture of the given size, and a player image on
 * CommonData's host, or empty for "na" in any letter case.
 */
using System;

namespace CommonLibrary {
	public class ImageURLGenerator {
		public static string getFbProfilePicUrl(long fbUID, int size) {
			return "https://graph.facebook.com/" +  fbUID + "/picture?height=" + size  + "&width=" + size;
		}

		public static string getBotURL(string imageUrl) {
			if("na".Equals(imageUrl.ToLower())) 
				return "";
		return "http://" + CommonData.IMAGE_LOAD_URL + "/images/player/" + imageUrl + ".jpg";
		}
	}
}

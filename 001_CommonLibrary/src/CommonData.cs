/*
 * Shared definitions: callback delegate types, language names, the image host that
 * ImageURLGenerator puts into player image URLs, and a vibration check that reads the stored flag
 * and stays false until the flag is saved as on.
 */
using System.Collections;
using System.Collections.Generic;

namespace CommonLibrary {
	public class CommonData {

		public delegate void GenericCallback();

		public delegate void GenericCallbackWithDictionaryData(IDictionary dictionary);


		public const string ENGLISH = "English";
		public const string TELUGU = "Telugu";
		public const string HINDI = "Hindi";
		public const string GUJARATI = "Gujarati";
		public const string MARATHI = "Marathi";

		public static string IMAGE_LOAD_URL = "assets.gameserver.example";

		private static string _currentLang = ENGLISH;

    public static bool getIsVibrationOn()
    {
      return LocalStorageUtility.getBooleanValue(LocalStorageUtility.VIBRATION_PREF_VALUE);
    }

	}
}

/*
 * Thin wrappers over Unity's PlayerPrefs, together with the key names used across the library.
 * Each value is stored under a plain key. Config entries are ordinary string entries keyed by the
 * config name, so getConfig and getStringValue read the same data.
 */
using UnityEngine;

namespace CommonLibrary {
	public class LocalStorageUtility {

		public const string CURRENT_LANGUAGE 	="currentLanguage";
		public const string SOUND_PREF_VALUE 	="soundPrefValue";
		public const string VIBRATION_PREF_VALUE ="vibrationPrefValue";
		public const string LOGGED_IN_PLAYER_ID 	="loggedInPlayerID";
		public const string PLAYER_TURN_COUNT="playerTurnCount";
		public const string NUJ_PREF_VALUE ="nujPrefValue";
		public const string JACKPOTHINT_PREF_VALUE ="jackpothintpref3";
		public const string PAYMENTS_GROUP = "paymentsGroup";
		public const string CONFIG_GROUP ="configGroup";
		public const string PUSH_NOTIF_GROUP ="pushNotifGroup";
		public const string PERMISSION_GROUP ="permissionGroup";
		public const string PREFERENCE_GROUP ="preferenceGroup";
		public const string MISC_GROUP ="miscellaneousGroup";

		public static void storeLocally(string name, string value) {
			PlayerPrefs.SetString (name, value);
		}
		
		public static void storeLocally(string name, int value) {
			PlayerPrefs.SetInt (name, value);
		}
		public static void storeLocally(string name, float value) {
			PlayerPrefs.SetFloat (name, value);
		}
		/// <summary>
		/// Booleans are stored as int 1 or 0, which is the form getBooleanValue reads back.
		/// </summary>
		public static void storeLocally(string name, bool value) {
			PlayerPrefs.SetInt (name, value? 1:0);
		}

		public static string getStringValue(string name) {
			// A missing key reads as an empty string.
			return PlayerPrefs.GetString (name, "");
		}

		public static int getIntValue(string name) {
			return PlayerPrefs.GetInt (name, 0);
		}

		/// <summary>
		/// True only for a stored 1; a missing key reads as 0, so flags such as vibration count as
		/// off until they are stored.
		/// </summary>
		public static bool getBooleanValue(string name) {
			return PlayerPrefs.GetInt (name)==1;
		}

		public static void clearData(string name) {
			PlayerPrefs.DeleteKey(name);
		}

		public static bool hasEntry(string name){
			return PlayerPrefs.HasKey (name);
		}

//--------------------------------------CONFIG OPERATIONS---------------------//

		public static void saveConfig(string configName,string configuration){
			storeLocally(configName,configuration);

		}

		public static string getConfig(string configName){
			return getStringValue(configName);
		}
		/// <summary>
		/// Same effect as clearData.
		/// </summary>
		public static void clearConfig(string configName){
			PlayerPrefs.DeleteKey(configName);

		}
	}
}

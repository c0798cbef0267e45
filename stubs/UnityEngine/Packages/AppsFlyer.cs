// Plain stand-in of the AppsFlyer attribution SDK, only what AppsFlyer_init calls. Nothing is sent anywhere: each call
// logs one line.
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer {
	public static void initSDK(string devKey, string appId) {
		UnityEngine.Debug.Log("AppsFlyer: initSDK appId=" + appId + " devKey=" + devKey);
	}

	public static void setCurrencyCode(string currencyCode) {
		UnityEngine.Debug.Log("AppsFlyer: setCurrencyCode " + currencyCode);
	}

	public static void setCustomerUserId(string customerUserId) {
		UnityEngine.Debug.Log("AppsFlyer: setCustomerUserId " + customerUserId);
	}

	public static void sendEvent(string eventName, Dictionary<string, string> eventValues) {
		string values = eventValues == null ? "" : string.Join(",", eventValues.Select(v => v.Key + "=" + v.Value));
		UnityEngine.Debug.Log("AppsFlyer: sendEvent " + eventName + " " + values);
	}
}

/*
 * Connects the game to Java helper classes on Android through Unity's JNI wrappers. Most methods
 * build an AndroidJavaClass for a helper and call one static or singleton method on it, usually
 * only when Application.platform is Android; off Android, the getters return 0, an empty string or
 * false. Device details, connection type and callback results are written into shared singletons
 * such as DeviceData, GameData and TrackingData rather than returned. Java calls back into C#
 * through two AndroidJavaProxy classes: GuestLoginCallback forwards guest login results to
 * LoginHandler, and EngineCallback, registered by initEngineCallBackSystem, branches on string
 * tags. A request made by askMultipleAndroidPermission comes back as a tag that sets a static
 * flag, which trackMultiPermission reports once and then clears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using CommonLibrary;

public class AndroidNativeCall : NativeCall
{
    private const int NANIGANS_APP_ID = 0;

    /// <summary>
    /// Static because the nested EngineCallback has no reference to this instance. It is set when
    /// the multi-permission result arrives and cleared by trackMultiPermission.
    /// </summary>
    private static bool isMultiPermissionAsked = false;
    /// <summary>
    /// Cached Java EngineCallBackSystem singleton. It is filled on the first successful
    /// getEngineCallBackSystem call and then reused by initEngineCallBackSystem and callToPlatform.
    /// </summary>
    private AndroidJavaObject engineCallBackInstance;

    public AndroidNativeCall() { }
    public override void nanigans_init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass nc = new AndroidJavaClass("com.evsanor.nativefeatures.tracking.NanigansTracking");
            AndroidJavaObject ncObj = nc.CallStatic<AndroidJavaObject>("getInstance");
            DeviceData dData = DeviceData.Instance;
            // Passes the current Unity activity, the app id constant, true and the device id. The
            // id is whatever DeviceData.deviceID holds at call time, as filled by getDeviceDetails
            // or the DEVICEIDYES callback, and the concatenation turns a null value into an empty
            // string.
            ncObj.Call("initialize", jo, NANIGANS_APP_ID, true, "" + dData.deviceID);
        }
    }

    public override void getDeviceDetails()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Key names are read from the Java constants class rather than written out here, so
            // the C# lookups use the same strings the Java side uses for its map.
            AndroidJavaClass infoConstants = new AndroidJavaClass("com.evsanor.nativefeatures.deviceInfo.DeviceInfoConstants");
            AndroidJavaClass deviceDetails = new AndroidJavaClass("com.evsanor.nativefeatures.deviceInfo.GetDeviceDetails");

            string DEVICE_ID = infoConstants.GetStatic<string>("DEVICE_ID");
            string DEVICE_ID_TYPE = infoConstants.GetStatic<string>("DEVICE_ID_TYPE");
            string DEVICE_ID1 = infoConstants.GetStatic<string>("DEVICE_ID1");
            string DEVICE_ID_TYPE1 = infoConstants.GetStatic<string>("DEVICE_ID_TYPE1");
            string NETWORK_OPERATOR = infoConstants.GetStatic<string>("NETWORK_OPERATOR");
            string LATITUDE = infoConstants.GetStatic<string>("LATITUDE");
            string LONGITUDE = infoConstants.GetStatic<string>("LONGITUDE");
            string CITY = infoConstants.GetStatic<string>("CITY");
            string ANDROIDID = infoConstants.GetStatic<string>("ANDROIDID");
            string MODEL = infoConstants.GetStatic<string>("MODEL");
            string VERSION = infoConstants.GetStatic<string>("VERSION");
            string MANUFACTURER = infoConstants.GetStatic<string>("MANUFACTURER");

            AndroidJavaObject deviceData = deviceDetails.CallStatic<AndroidJavaObject>("getDeviceData");
            // getDictionary adds each of these keys with Dictionary.Add. If two constants held the
            // same string, Add would throw ArgumentException before any DeviceData field below is
            // set.
            List<string> wantedKeys = new List<string> { DEVICE_ID, DEVICE_ID1, DEVICE_ID_TYPE, DEVICE_ID_TYPE1, NETWORK_OPERATOR, LATITUDE, LONGITUDE, CITY, ANDROIDID, MODEL, VERSION, MANUFACTURER };
            System.Collections.Generic.IDictionary<string, string> details = getDictionary(deviceData, wantedKeys);
            DeviceData device = DeviceData.Instance;

            // Every key looked up here was added by getDictionary, so these indexer reads cannot
            // throw KeyNotFoundException. An entry absent from the Java map keeps whatever the JNI
            // string call returned for it.
            device.deviceID = details[DEVICE_ID];
            device.deviceIDType = details[DEVICE_ID_TYPE];
            device.deviceID1 = details[DEVICE_ID1];
            device.deviceIDType1 = details[DEVICE_ID_TYPE1];
            device.networkOperator = details[NETWORK_OPERATOR];
            device.latitude = details[LATITUDE];
            device.longitude = details[LONGITUDE];
            device.cityName = details[CITY];
            device.androidID = details[ANDROIDID];
            device.model = details[MODEL];
            device.manufacturer = details[MANUFACTURER];
            device.osVersion = details[VERSION];
        }
    }

    public override void setConnectionType()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass deviceDetails = new AndroidJavaClass("com.evsanor.nativefeatures.deviceInfo.GetDeviceDetails");
            // The Java result is stored exactly as returned; nothing is parsed or checked here.
            DeviceData.Instance.connectionType = deviceDetails.CallStatic<string>("getConnectionType");
        }
    }

    public override void loginAsGuest()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass guestLogin = new AndroidJavaClass("com.evsanor.nativefeatures.utils.GuestLogin");
            AndroidJavaObject guestLoginObj = guestLogin.CallStatic<AndroidJavaObject>("getInstance");
            // The result does not come back as a return value. It arrives later on the
            // GuestLoginCallback proxy, which hands it to LoginHandler.guestLoginCallback.
            guestLoginObj.Call("loginAsGuest", new GuestLoginCallback());
        }
    }

    public override void openSettings()
    {
        // Logged before the platform check, so this line appears on every platform where this
        // class is used.
        showLog("~~~~~~~~~~~~~ openSettings : Application.platform = " + Application.platform + " : RuntimePlatform.Android = " + RuntimePlatform.Android);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            showLog("~~~~~~~~~~~~~ openSettings : nativeUtility = " + nativeUtility);
            nativeUtility.CallStatic("openSettings");
        }
    }

    public override void showToast(string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            nativeUtility.CallStatic("showToast", message);
        }
    }

    public override void CancelLocalNotifis(string NotiID)
    {
        // Unlike most members, the two notification methods skip the platform check.
        // NativeCall.Instance only creates this class when running on Android.
        AndroidJavaClass localNotification = new AndroidJavaClass("com.evsanor.Notifications.LocalNotification");
        localNotification.CallStatic("CancelLocalNotifis", NotiID);
    }

    public override void ScheduleLocalNotification(string Title, string Content, string ScheduleTimMilliSeconds, string NotiID, string NotifTrackingStr)
    {
        AndroidJavaClass localNotification = new AndroidJavaClass("com.evsanor.Notifications.LocalNotification");
        // All five values, including the delay in milliseconds, are forwarded as strings with no
        // conversion done here.
        localNotification.CallStatic("ScheduleLocalNotification", Title, Content, ScheduleTimMilliSeconds, NotiID, NotifTrackingStr);
    }

    public override void trackAppLaunch(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    public override void trackEvent(string eventType)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    /// <summary>
    /// Copies chosen entries of a Java map into a new C# dictionary by invoking the map's
    /// get(String) method through raw JNI, one call per key, in the order of keys. For example,
    /// keys ["MODEL"] give a one-entry dictionary mapping MODEL to the Java value.
    /// </summary>
    private System.Collections.Generic.IDictionary<string, string> getDictionary(AndroidJavaObject hashMap, List<string> keys)
    {
        IDictionary<string, string> map = new Dictionary<string, string>();

        // One-element array reused for every key. CreateJNIArgArray converts it at once, so
        // overwriting it on the next pass does not alter the earlier call.
        string[] param = new string[1];

        // Resolved once before the loop, so each key costs a single JNI call instead of a lookup
        // plus a call.
        IntPtr getMethodId = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "get", "(Ljava/lang/String;)Ljava/lang/String;");

        foreach (string s in keys)
        {
            param[0] = s;
            string value = AndroidJNI.CallStringMethod(hashMap.GetRawObject(), getMethodId, AndroidJNIHelper.CreateJNIArgArray(param));
            // Add throws on a repeated key, so the keys passed in must be distinct.
            map.Add(s, value);
        }
        return map;
    }

    /// <summary>
    /// Has no platform check and returns nothing. The outcome is handled by the
    /// MULTIPLEPERMISSONSASKED branch of EngineCallback.
    /// </summary>
    public override void askMultipleAndroidPermission()
    {
        AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
        nativeUtility.CallStatic("requestMultiplePermissions");
    }

    public override void askSingleAndroidPermission(string eventType)
    {
        Debug.Log("askSingleAndroidPermission called " + eventType);
        AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
        // eventType is forwarded unchanged as the permission to request.
        nativeUtility.CallStatic("requestSinglePermission", eventType);
    }

    public override bool checkPermission(string permission)
    {
        AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
        // Synchronous: returns the Java answer directly, unlike the request methods, whose results
        // arrive through callbacks.
        return nativeUtility.CallStatic<bool>("isPermissionAllowed", permission);
    }

    /// <summary>
    /// This and the getters that follow share one pattern. They ask NativeUtility on Android and
    /// otherwise return the same neutral value as NativeCall: 0, an empty string or false.
    /// </summary>
    public override long getLaunchTime()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<long>("getLaunchTime");
        }
        return 0;
    }

    public override string getSessionID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<string>("getSessionID");
        }
        return "";
    }

    public override void generateSessionID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            nativeUtility.CallStatic("generateSessionID");
        }
    }

    public override string getGCMID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<string>("getGCMID");
        }
        return "";
    }

    public override bool isNotifLaunch()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<bool>("isNotifLaunch");
        }
        return false;
    }

    public override string notifRef()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<string>("notifRef");
        }
        return "";
    }

    public override void removeGCMID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            nativeUtility.CallStatic("removeGCMID");
        }
    }

    public override bool getAutomationVariable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            return nativeUtility.CallStatic<bool>("getAutomationVariable");
        }
        return false;
    }
    
    /// <summary>
    /// Lazily fetches the Java EngineCallBackSystem singleton and caches it. Off Android it returns
    /// null and leaves the field null, so callers skip their work and a later call tries again.
    /// Once cached, the instance is returned without any platform check.
    /// </summary>
    private AndroidJavaObject getEngineCallBackSystem()
    {
        if (engineCallBackInstance == null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass engineClass = new AndroidJavaClass("com.evsanor.nativefeatures.utils.EngineCallBackSystem");
                engineCallBackInstance = engineClass.CallStatic<AndroidJavaObject>("getInstance");
                return engineCallBackInstance;
            }
        }
        else
        {
            return engineCallBackInstance;
        }
        return null;
    }

    public override void initEngineCallBackSystem()
    {
        // This local shadows the field but holds the same cached object.
        AndroidJavaObject engineCallBackInstance = getEngineCallBackSystem();
        if (engineCallBackInstance != null)
        {
            // Registers a new EngineCallback proxy with the Java side. Until this runs, no proxy
            // from this class has been handed over, so platformToUnity receives no tags.
            engineCallBackInstance.Call("setEngineCallback", new EngineCallback());
        }
    }

    public override void callToPlatform(string TAG, object data)
    {
        AndroidJavaObject engineCallBackInstance = getEngineCallBackSystem();
        if (engineCallBackInstance != null)
        {
            // Passes TAG and data through unchanged. When the Java system is unavailable, the call
            // is dropped without any error.
            engineCallBackInstance.Call("callToPlatform", TAG, data);
        }
    }

    /// <summary>
    /// AndroidJavaProxy implements the named Java interface, and Unity routes each Java call to the
    /// C# method with the same name. guestLoginComplete must therefore keep the interface method's
    /// name and parameters.
    /// </summary>
    private class GuestLoginCallback : AndroidJavaProxy
    {
        public GuestLoginCallback() : base("com.evsanor.nativefeatures.utils.GuestLogin$GuestLoginCallback") { }
        public void guestLoginComplete(string email, string locale)
        {
            LoginHandler.Instance.guestLoginCallback(email, locale);
        }
    }

    /// <summary>
    /// Receives tagged messages from the Java EngineCallBackSystem and branches on exact,
    /// case-sensitive string comparison, so each tag must match the Java side letter for letter,
    /// including its spelling. Unknown tags pass through with no effect. A null TAG throws
    /// NullReferenceException at the first Equals.
    /// </summary>
    private class EngineCallback : AndroidJavaProxy
    {
        public EngineCallback() : base("com.evsanor.nativefeatures.utils.EngineCallBackSystem$EngineCallback") { }

        public void platformToUnity(string TAG, object data)
        {
            if (TAG.Equals("YYY"))
            { }
            else if (TAG.Equals("MULTIPLEPERMISSONSASKED"))
            {
                // Device data is refreshed after the multi-permission result, because newly
                // granted permissions can expose more details. The flag is set last so
                // trackMultiPermission reports only after the refresh.
                InfoFromDevice.setDeviceDetails();
                NativeCall.Instance.getDeviceDetails();
                isMultiPermissionAsked = true;
            }
            else if (TAG.Equals("STOREAGEYES"))
            {
                // Both storage outcomes send a value of "6". The device-id outcomes leave the
                // value empty through the default parameter.
                trackStorageData("User_has_agreed_and_given_a_Permission", "Storage", "PermissionGranted", "6");
            }
            else if (TAG.Equals("STOREAGENO"))
            {
                trackStorageData("User_has_disagreed_and_rejected_a_permission", "Storage", "PermissionRejected", "6");
            }
            else if (TAG.Equals("DEVICEIDYES"))
            {
                // data is a comma-separated string whose first part is the device id, with an
                // optional second part giving its type. For example, "abc,T" sets deviceID to
                // "abc" and deviceIDType to "T", while "abc" alone sets only deviceID and keeps
                // the previous type.
                string val = data.ToString();
                string[] vals = val.Split(',');
                DeviceData.Instance.deviceID = vals[0];
                if(vals.Length > 1) {
                    DeviceData.Instance.deviceIDType = vals[1];
                }
                trackStorageData("User _has_agreed_and_given_a_Permission", "DeviceInfo", "PermissionGranted");
            }
            else if (TAG.Equals("DEVICEIDNO"))
            {
                // data may be null here, so it is checked before ToString. Only the exact text
                // NEVERASKAGAIN stores the local flag.
                if (data != null && data.ToString() == "NEVERASKAGAIN")
                {
                    LocalStorageUtility.storeLocally("READ_PHONE_STATE_NEVER_ASK", true);
                }
                trackStorageData("User_has_agreed_and_given_a_Permission", "DeviceInfo", "PermissionRejected");
            }
            else if (TAG.Equals("LAUNCH_URL"))
            {
                // The casts expect data to arrive already as a string here and as a bool in the
                // next branch. Any other type throws InvalidCastException out of this handler, and
                // a null cast to bool throws as well.
                GameData.Instance.setUrlQueries((string)data);
            }
            else if (TAG.Equals("IS_TESTING_DEVICE"))
            {
                GameData.Instance.isTestingDevice = (bool)data;
            }
            else if (TAG.Equals("ZaprCustomPopup"))
            {
                LobbyParentController.Instance.showZaprCustomPopup();
            }
            else if (TAG.Equals("pushTracking"))
            {
                string json = (string)data;
                // Parse sits outside the try blocks, so malformed JSON throws out of the handler
                // before anything is tracked.
                JObject jsonData = JObject.Parse(json);
                TrackingData commonTrackingData = TrackingData.Instance;
                // Each field is copied in its own try, so one failing setter does not stop the
                // rest. A missing key makes the JObject indexer return null, which the
                // concatenation turns into an empty string.
                try
                {
                    commonTrackingData.setSt1("" + jsonData["st1"]);
                }
                catch (Exception e)
                {

                }
                try
                {
                    commonTrackingData.setSt2("" + jsonData["st2"]);
                }
                catch (Exception e)
                {

                }
                try
                {
                    commonTrackingData.setSt3("" + jsonData["st3"]);
                }
                catch (Exception e)
                {

                }
                try
                {
                    commonTrackingData.setName("" + jsonData["name"]);
                }
                catch (Exception e)
                {

                }
                try
                {
                    commonTrackingData.setValue("" + jsonData["value"]);
                }
                catch (Exception e)
                {

                }
                // Sends the shared TrackingData singleton after this message has overwritten all
                // five fields.
                TrackingUtility.getInstance().trackAction(commonTrackingData);
            }
            else if (TAG.Equals("IMEI_PERMISSION"))
            {
            }
        }

        /// <summary>
        /// Fills all five fields on the shared TrackingData before sending, so nothing from an
        /// earlier event carries over. strVal defaults to an empty string.
        /// </summary>
        private void trackStorageData(string st1, string str3, string strName, string strVal = "")
        {
            TrackingData commonTrackingData = TrackingData.Instance;
            commonTrackingData.setSt1("Permissions");
            commonTrackingData.setSt2("Native");
            commonTrackingData.setSt3(str3);
            commonTrackingData.setName(strName);
            commonTrackingData.setValue(strVal);
            TrackingUtility.getInstance().trackAction(commonTrackingData);
        }
    }

    private void showLog(string msg)
    {
        // Prefixes the message with a 12-hour timestamp including milliseconds and the runtime
        // type name, for example "3:07:09:042 PM : AndroidNativeCall : msg", before passing it to
        // ParentController.showLog.
        ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + GetType().Name + " : " + msg);
    }

    /// <summary>
    /// Sends one PermissionRequested event per multi-permission result. The flag is cleared after
    /// sending, so a second call before the next result does nothing. The value field is not set
    /// here, so the shared TrackingData keeps whatever value the last event left.
    /// </summary>
    public override void trackMultiPermission()
    {
        if (isMultiPermissionAsked)
        {
            TrackingData commonTrackingData = TrackingData.Instance;
            commonTrackingData.setSt1("Permissions");
            commonTrackingData.setSt2("Native");
            commonTrackingData.setSt3("All");
            commonTrackingData.setName("PermissionRequested");
            TrackingUtility.getInstance().trackAction(commonTrackingData);
            isMultiPermissionAsked = false;
        }
    }


    /// <summary>
    /// Both Zapr-named methods are guarded by the platform check and forward to NativeUtility
    /// without returning a result.
    /// </summary>
    public override void zaprHandling(bool isZaprEnabled)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            nativeUtility.CallStatic("ZaprHandling", isZaprEnabled);
        }
    }

    public override void ZaprPermissions()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass nativeUtility = new AndroidJavaClass("com.evsanor.nativefeatures.utils.NativeUtility");
            nativeUtility.CallStatic("ZaprPermissions");
        }
    }
}

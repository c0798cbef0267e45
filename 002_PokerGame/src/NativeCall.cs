/*
 * Single entry point for platform-specific native features. Callers go through
 * NativeCall.Instance, which on first access creates one subclass object chosen by
 * Application.platform and returns that same object afterwards. Each virtual member here is a
 * neutral default that does nothing or returns 0, an empty string or false. A subclass overrides
 * only what its platform supports, and every other call still completes with that default.
 */
using UnityEngine;
public class NativeCall
{
    private static NativeCall instance;
    private readonly DesktopNativeCall desktopCall;
    private readonly AndroidNativeCall androidCall;
    private readonly IOSNativeCall iosCall;

    /// <summary>
    /// Protected, so only the platform subclasses can be constructed; game code reaches them
    /// through Instance.
    /// </summary>
    protected NativeCall() { }

    public static NativeCall Instance
    {
        get
        {
            // For example, on an Android device the first access stores an AndroidNativeCall, and
            // every later access returns that same object. No lock is taken around this check.
            if (instance == null)
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        instance = new AndroidNativeCall();
                        break;
                    case RuntimePlatform.IPhonePlayer:
                        instance = new IOSNativeCall();
                        break;
                    default:
                        instance = new DesktopNativeCall();
                        break;
                }
            }
            return instance;
        }
    }

    public virtual void nanigans_init()
    { }

    public virtual void getDeviceDetails()
    { }

    public virtual void setConnectionType()
    { }

    public virtual void loginAsGuest()
    { }

    public virtual void openSettings()
    { }

    public virtual void showToast(string message)
    {}

    public virtual void trackAppLaunch(string url)
    { }

    public virtual void trackEvent(string eventType)
    { }

    public virtual void askSingleAndroidPermission(string eventType)
    { }

    public virtual void askMultipleAndroidPermission()
    { }

    public virtual void trackMultiPermission()
    { }

    /// <summary>
    /// These defaults are what the desktop and iOS classes return, since neither of them overrides
    /// these members.
    /// </summary>
    public virtual long getLaunchTime()
    {
        return 0;
    }

    public virtual void generateSessionID()
    { }

    public virtual string getSessionID()
    {
        return "";
    }

    public virtual string getGCMID()
    {
        return "";
    }

    public virtual bool isNotifLaunch()
    {
        return false;
    }

    public virtual string notifRef()
    {
        return "";
    }

    public virtual void removeGCMID()
    { }

    public virtual void callToPlatform(string TAG, object data)
    { }

    public virtual void initEngineCallBackSystem()
    { }

    public virtual bool checkPermission(string permission)
    {
        return false;
    }

    public virtual bool getAutomationVariable()
    {
        return false;
    }

    public virtual void ScheduleLocalNotification(string title, string Content, string ScheduleTimMilliSeconds, string NotiID,string NotifTrackingStr)
    {}

    public virtual void CancelLocalNotifis(string ID)
    { }

    public virtual void zaprHandling(bool isZaprEnabled)
    {}
    public virtual void ZaprPermissions()
    {}

}

/*
 * Implementation that NativeCall.Instance picks on the iPhone player. Each override either has an
 * empty body or checks for RuntimePlatform.IPhonePlayer and does nothing inside the check, so none
 * of these calls reaches native code. Members not overridden here, such as the permission and
 * session getters, fall back to NativeCall's defaults of 0, an empty string or false.
 */
using UnityEngine;

public sealed class IOSNativeCall : NativeCall
{
    public IOSNativeCall() : base() { }
    public override void nanigans_init()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public override void getDeviceDetails()
    {
    }

    public override void setConnectionType()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public override void loginAsGuest()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }

    public override void openSettings()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    public override void showToast(string message)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }

    public override void trackAppLaunch(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }

    public override void trackEvent(string eventType)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }
}

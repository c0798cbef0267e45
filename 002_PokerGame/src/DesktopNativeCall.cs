/*
 * Desktop and editor implementation that NativeCall.Instance picks for any platform other than
 * Android or iPhone. Each override has an empty body, and members not overridden keep NativeCall's
 * defaults.
 */
using UnityEngine;

public sealed class DesktopNativeCall : NativeCall
{
    public DesktopNativeCall() : base() { }
    public override void nanigans_init()
    {
    }

    public override void getDeviceDetails()
    {
    }

    public override void setConnectionType()
    {
    }

    public override void loginAsGuest()
    {
    }

    public override void openSettings()
    {
    }

    public override void showToast(string message)
    {

    }

    public override void trackAppLaunch(string url)
    {
    }

    public override void trackEvent(string eventType)
    {
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports installs, logins and returning players to AppsFlyer.
/// </summary>
public class AppsFlyer_init : MonoBehaviour
{
    public static AppsFlyer_init instance;

    /// <summary>
    /// The last Awake wins. The object persists across scene loads.
    /// </summary>
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Starts attribution for this app. The customer user id ties AppsFlyer's reports to this device.
    /// </summary>
    public void init(string appId, string devKey, string currency, string customerUserId)
    {
        AppsFlyer.setCustomerUserId(customerUserId);
        AppsFlyer.setCurrencyCode(currency);
        AppsFlyer.initSDK(devKey, appId);
    }

    /// <summary>
    /// Sent on the install day with the number of logins so far.
    /// </summary>
    public void trackLogin(int loginCount)
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("login_count", loginCount + string.Empty);
        AppsFlyer.sendEvent("login", eventValues);
    }

    /// <summary>
    /// Sent with the number of days the player has come back on.
    /// </summary>
    public void trackReturningPlayer(int dayReturnCount)
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("day_return_count", dayReturnCount + string.Empty);
        AppsFlyer.sendEvent("returning_player", eventValues);
    }
}

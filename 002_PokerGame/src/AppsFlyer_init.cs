using UnityEngine;

/// <summary>
/// Reports installs, logins and returning players to AppsFlyer.
/// </summary>
public class AppsFlyer_init : MonoBehaviour
{
    public static AppsFlyer_init instance;

    public void init(string appId, string devKey, string currency, string customerUserId)
    {
    }

    public void trackLogin(int loginCount)
    {
    }

    public void trackReturningPlayer(int dayReturnCount)
    {
    }
}

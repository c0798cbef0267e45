/*
 * Singleton that runs Facebook and guest login and then hands off to the post-login flow. Each
 * login callback fills the shared UserData and sets processLoginFlow. Each later call to Update
 * runs postLoginProcess once common assets have loaded, so the scene change waits for assets.
 * postLoginProcess sends a user who is not logged in to the login scene, or starts LoginFlowUtil.
 * _loginComplete is cleared when a login or logout starts and set when a callback finishes.
 */
using CommonLibrary;
using System.Collections.Generic;
using System;
using UnityEngine;
using Facebook.Unity;

public sealed class LoginHandler : CommonLibrary.FacebookConnection.FacebookLoginCallback 
{
    private static readonly LoginHandler instance = new LoginHandler();
    private readonly string CLASSNAME;
    /// <summary>
    /// This flag is set by the login callbacks and consumed by Update, which carries the post-login
    /// step over until assets are ready.
    /// </summary>
    private bool processLoginFlow;

    private LoginHandler ()
    {
        CLASSNAME = this.GetType ().Name;
    }

    bool _loginComplete = false;

    public bool IsLoginComplete
    {
        get
        {
            return _loginComplete;
        }
        set
        {
        }
    }

    public static LoginHandler Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Facebook login runs only on Android; every other platform falls back to guest login.
    /// </summary>
    public void fbLogin()
    {
        _loginComplete = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            CommonUtility.debugLog = "Logging in with FB";
            FacebookConnection.Instance.login(this, "public_profile,email,user_friends");
        }
        else
        {
            CommonUtility.debugLog = "Logging in with Guest";
            guestLogin();
        }
    }

    /// <summary>
    /// With fbLogout set, a to-lobby request goes out first, but only when the parent controller is
    /// a game controller, and then Facebook logs out. User data is cleared in either case, and
    /// postLoginProcess runs right away with logoutData instead of waiting for Update.
    /// </summary>
    public void logoutUser (Dictionary<string, object> logoutData = null, bool fbLogout = true)
    {
        _loginComplete = false;
        if (fbLogout)
        {
            sendToLobbyRequest();
            FacebookConnection.Instance.logout();
        }

        UserData.Instance.clearData();
        postLoginProcess(logoutData);
    }

    public void guestLogin()
    {
        _loginComplete = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            NativeCall.Instance.loginAsGuest();
        }
        else
        {
            // Off Android, the guest callback is called directly with fixed values instead of
            // going through the native call.
            guestLoginCallback("qa.tester@mail.example", "EN_IN");
        }
    }

    /// <summary>
    /// Clears any Facebook session and earlier user data first. With no email, a placeholder email
    /// and a random guest name are used. Otherwise the first name is the part before '@', so
    /// "name@host" gives "name". Setting processLoginFlow defers the post-login step to Update.
    /// </summary>
    public void guestLoginCallback (string email, string locale)
    {
        FacebookConnection.Instance.logout();
        UserData userData = UserData.Instance;
        userData.clearData();

        if (string.IsNullOrEmpty(email))
        {
            userData.email = "guest@mail.example";
            userData.firstName = getTempName();
        }
        else
        {
            userData.email = email;
            userData.firstName = email.Split('@') [0];
        }

        userData.locale = locale;
        userData.loginChannel = 1;

        processLoginFlow = _loginComplete = true;
    }

    private string getTempName ()
    {
        string tempName = string.Empty;
        System.Random RNG = new System.Random();
        // Next's upper bound is exclusive, so the suffix runs from 0 to 99.
        tempName = "Guest_" + RNG.Next(0, 100);
        return tempName;
    }

    // FB login related callbacks
    public void fbLoginUnderProcess ()
    {
    }

    /// <summary>
    /// A null dictionary, or one holding an error key (which also shows a toast), leaves UserData
    /// as it was. Even then, the method still marks login complete and queues the post-login step.
    /// </summary>
    public void fbLoginComplete (Dictionary<string, object> userData)
    {
        UserData userDataObj = null;

        if (userData != null)
        {
            if (userData.ContainsKey("error"))
            {
                BaseController.Instance.showToast(userData["error"] + string.Empty);
            }
            else
            {
                object email;
                userData.TryGetValue("email", out email);

                sendToLobbyRequest();

                userDataObj = UserData.Instance;
                userDataObj.clearData();

                // loginChannel is 2 on Android and 4 otherwise, while guest login uses 1. Optional
                // profile fields are copied only when their key is present.
                userDataObj.playerID = -1;
                if (userData.ContainsKey("id"))
                {
                    userDataObj.appScopedFbUserID = Convert.ToInt64(userData["id"]);
                }

                userDataObj.loginChannel = Application.platform == RuntimePlatform.Android ? 2 : 4;
                // Appending string.Empty turns a missing email, which is null, into an empty
                // string.
                userDataObj.email = email + string.Empty;
                if (userData.ContainsKey("first_name"))
                {
                    userDataObj.firstName = userData["first_name"] + string.Empty;
                }
                if (userData.ContainsKey("last_name"))
                {
                    userDataObj.lastName = userData["last_name"] + string.Empty;
                }
                if (userData.ContainsKey("gender"))
                {
                    userDataObj.gender = userData["gender"] + string.Empty;
                }
                if (userData.ContainsKey("link"))
                {
                    userDataObj.link = userData["link"] + string.Empty;
                }
                if (userData.ContainsKey("timezone"))
                {
                    userDataObj.timezone = Convert.ToDouble(userData["timezone"]);
                }
                if (userData.ContainsKey("apprequests"))
                {
                    // This cast throws if apprequests holds anything other than a List<long>.
                    userDataObj.requestedUsers = (List<long>)userData["apprequests"];
                }

                if (userData.ContainsKey("token_for_business"))
                {
                    userDataObj.fbBusinessToken = userData["token_for_business"] + string.Empty; 
                }
            }
        }

        processLoginFlow = _loginComplete = true;
    }

    /// <summary>
    /// The flag is cleared before the call, so postLoginProcess runs once for each completed login.
    /// Until assets load, the flag stays set and the check repeats on each call.
    /// </summary>
    public void Update ()
    {
        if (processLoginFlow && GameLoader.Instance.HasCommonAssetsLoaded)
        {
            processLoginFlow = false;
            postLoginProcess(null);
        }
    }

    /// <summary>
    /// For Facebook users on scene 1, this first sends a ServerConnectStart tracking event. A user
    /// who is not logged in is sent to scene 2 with data. A logged-in user starts the login flow
    /// only for Facebook login or when on scene 1 or 2; otherwise nothing happens.
    /// </summary>
    public void postLoginProcess (Dictionary<string, object> data = null)
    {
        if (UserData.Instance.isFBLogin && BaseController.Instance.currentSceneIndex == 1)
        {
            TrackingData trackData = TrackingData.Instance;
            trackData.setSt1("Loading");
            trackData.setSt2(string.Empty + UserData.Instance.appScopedFbUserID);
            trackData.setSt3(string.Empty + DeviceData.Instance.deviceID);
            trackData.setName("ServerConnectStart");
            TrackingUtility.getInstance().trackAction(trackData);
        }

        if (!UserData.Instance.isLoggedIn)
        {
            //Logout message from server - move to login scene only without calling logout
            BaseController.SwitchScene(2, data);
        }
        else if (UserData.Instance.isFBLogin || BaseController.Instance.currentSceneIndex == 2 || BaseController.Instance.currentSceneIndex == 1)
        {
            ParentController.showLog(CLASSNAME + " : LoggedInUserData = " + UserData.Instance.toString());
            LoginFlowUtil.Instance.startLogin();
        }
        else
        {
        }
    }

    /// <summary>
    /// The request is sent only when the current parent controller is a GameParentController;
    /// otherwise this does nothing.
    /// </summary>
    private void sendToLobbyRequest ()
    {
        if (ParentController.Instance is GameParentController)
        {
            GameParentController.Instance.sendToLobbyRequest();
        }
    }
}

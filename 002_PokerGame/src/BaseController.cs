using System.Collections.Generic;
using CommonLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives across scenes: knows the scene that is showing and switches scenes by id. Each switch
/// hands the new scene's controller onSceneLoad with the data given and "PrevSceneIndex".
/// </summary>
public class BaseController : MonoBehaviour
{
    public const short GAME_MAINLOBBY_INDEX = 3;
    public const short GAME_TEENPATTISELECTIONTABLE_INDEX = 4;
    public const short GAME_TEENPATTI_INDEX = 5;
    public const short GAME_POINTRUMMYLOBBY_INDEX = 6;
    public const short GAME_RUMMY_INDEX = 7;
    public const short GAME_POKERLOBBY_INDEX = 8;
    public const short GAME_POKER_INDEX = 9;

    private static BaseController instance;

    public short currentSceneIndex;

    private Dictionary<string, object> sceneLoadData;

    /// <summary>Set by initializeGame; the first login step waits until the start-up loading is done.</summary>
    private bool waitingForCommonAssets;

    public static BaseController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        SceneManager.sceneLoaded += onSceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= onSceneLoaded;
    }

    public static void SwitchScene(short sceneIndex, Dictionary<string, object> data = null)
    {
        ParentController.showLog("BaseController : SwitchScene " + instance.currentSceneIndex + " -> " + sceneIndex);
        instance.sceneLoadData = data ?? new Dictionary<string, object>();
        instance.sceneLoadData["PrevSceneIndex"] = instance.currentSceneIndex;
        SceneManager.LoadScene(sceneIndex);
    }

    private void onSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        currentSceneIndex = (short)scene.buildIndex;
        ParentController.Instance.onSceneLoad(sceneLoadData);
    }

    /// <summary>
    /// Reads the device details and starts the login once the start-up assets are loaded; with
    /// nobody signed in that opens the sign-in scene.
    /// </summary>
    public void initializeGame()
    {
        InfoFromDevice.setDeviceDetails();
        NativeCall.Instance.getDeviceDetails();
        TrackingUtility.setSessionID(GameData.Instance.sessionId);
        waitingForCommonAssets = true;
    }

    void Update()
    {
        if (waitingForCommonAssets && GameLoader.Instance.HasCommonAssetsLoaded && !GameLoader.Instance.isLoading)
        {
            waitingForCommonAssets = false;
            LoginHandler.Instance.postLoginProcess();
        }
    }

    public void showToast(string message)
    {
        NativeCall.Instance.showToast(message);
        ParentController.showLog("Toast : " + message);
    }

    public void showCustomPermissionWindow()
    {
    }
}

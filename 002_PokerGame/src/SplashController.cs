/*
 * Runs the splash screen: it records the landscape screen size and edges in GameData, loads the
 * common assets and then the Teen Patti assets through GameLoader, and shows a progress bar,
 * percentage and stage messages on the way. Progress callbacks drive the bar, while Update watches
 * login and common asset state to hide the loading container or show the connecting message. Two
 * looping DOTween fades, one for the percentage text and one for the tip text, are started and
 * killed around these steps and held in fields so they can be stopped.
 */
using System;
using System.Collections.Generic;
using CommonLibrary;
using CommonMessage;
using DG.Tweening;
using GameLoaderConstants;
using InitInfo;
using RummyMessage;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class SplashController : ParentController
{
    public GameObject panel;
    /// <summary>
    /// Number of loading steps, common assets and Teen Patti assets; each fills half the bar.
    /// </summary>
    const int kLoadingSteps = 2;
    /// <summary>
    /// Raised once the common assets finish, which moves the progress baseline from 0 to
    /// _stepProgress.
    /// </summary>
    int _completedLoadingStep = 0;
    float _stepProgress;
    const string kProgressLoadingTextFormat = "{0:#.}%";

    const string kLoadingLabel = "Loading";
    const string kDownloadingLabel = "Downloading";

    [SerializeField]
    Text _loadingTipTxt;

    [SerializeField]
    Image _progressFillImg;

    [SerializeField]
    Text _progressLoadingTxt;

    [SerializeField]
    Image _loadingContainerImg;

    [SerializeField]
    Text _loadingMessagesTxt;

    [SerializeField]
    Text _loadingTxt;


    DG.Tweening.Tweener _loadingYoyo;
    DG.Tweening.Tweener _loadingTip;

    string[] appLoadingTexts = {   
                                "Preparing your tables",
                                 "Stacking Chips",
                                 "Adding Awesomeness",
                                 "Bringing the dealer"
    };

    private const string CLASSNAME = "SplashController";

    void Start()
    {
        GameData.TOTAL_SCREEN_WIDTH = (int)((RectTransform)panel.transform).rect.width;
        GameData.TOTAL_SCREEN_HEIGHT = (int)((RectTransform)panel.transform).rect.height;
        // Width and height are swapped when the panel is portrait, so WIDTH always holds the
        // larger side.
        if (GameData.TOTAL_SCREEN_WIDTH < GameData.TOTAL_SCREEN_HEIGHT)
        {
            int temp = GameData.TOTAL_SCREEN_WIDTH;
            GameData.TOTAL_SCREEN_WIDTH = GameData.TOTAL_SCREEN_HEIGHT;
            GameData.TOTAL_SCREEN_HEIGHT = temp;
        }
        // Edges are centred on 0: a width of 1920 gives LEFT_END -960 and RIGHT_END 960.
        GameData.LEFT_END = -GameData.TOTAL_SCREEN_WIDTH / 2;
        GameData.RIGHT_END = GameData.TOTAL_SCREEN_WIDTH / 2;
        GameData.TOP_END = GameData.TOTAL_SCREEN_HEIGHT / 2;
        GameData.BOTTOM_END = -GameData.TOTAL_SCREEN_HEIGHT / 2;

        _loadingTxt.text = string.Empty;
        playLoadingTip("Initializing...");
        _loadingMessagesTxt.text = string.Empty;

        showLoadingContainer();

        // Share of the bar that each finished step adds.
        _stepProgress = 0.5f;
        GameLoader.Instance.initialize((assetBundleManifest) =>
        {
            // Common assets load first; only their completion callback starts the Teen Patti load.
            GameLoader.Instance.loadAssetsAsync(GameLoaderConstants.GameAssetCategory.k_eCommonAssets, progressUpdate, (_,__) =>
            {
                onCommonAssetsLoaded();
            });

            // Starts the looping fade of the percentage text between its alpha and 0.4 every 0.5
            // s.
            _loadingYoyo = DOTween.ToAlpha(() => _progressLoadingTxt.color, y => _progressLoadingTxt.color = y, 0.4f, 0.5f).SetLoops(-1, LoopType.Yoyo);

        });

    }

    public override void onSceneLoad(Dictionary<string, object> loadData)
    {
        base.onSceneLoad(loadData);
        BaseController.Instance.initializeGame();
        trackAppLoad();
        newURRelated();
        // Both flags are stored as false on every splash load.
        LocalStorageUtility.storeLocally("isMegaBonusNewInfoShown",false);
    }
    
    void newURRelated()
    {
        LocalStorageUtility.storeLocally("DIRECT_URLOBBY", false);

    }

    public void onCommonAssetsLoaded()
    {
        // Must be increased before the next load so its progress is drawn from the half-way mark.
        _completedLoadingStep++;
        GameLoader.Instance.loadAssetsAsync(GameLoaderConstants.GameAssetCategory.k_eTeenpattiAssets, progressUpdate);
    }

    void progressUpdate(GameLoaderConstants.ProgressActionType actionType, float x)
    {
        // Download updates return at once; only loading progress moves the bar.
        if (actionType == GameLoaderConstants.ProgressActionType.k_eDownloading) return;

        // If x runs from 0 to 1 per step: x 0.6 in the first step gives 0.3, and in the second 0.5
        // + 0.3 = 0.8.
        float progress = _stepProgress * _completedLoadingStep + x / kLoadingSteps;

        _progressFillImg.fillAmount = progress;
        // Rounds to a whole percent, so 0.8 shows "80%".
        _progressLoadingTxt.text = string.Format(kProgressLoadingTextFormat, progress * 100);

        if (actionType == GameLoaderConstants.ProgressActionType.k_eLoading)
            _loadingTxt.text = kLoadingLabel;
        else if (actionType == GameLoaderConstants.ProgressActionType.k_eDownloading)
            _loadingTxt.text = kDownloadingLabel;

        // The percentage fade is created again if hideLoadingContainer cleared it.
        if (_loadingYoyo == null)
        {
            stopLoadingTip();
            _loadingYoyo = DOTween.ToAlpha(() => _progressLoadingTxt.color, y => _progressLoadingTxt.color = y, 0.4f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        updateLoadingMessage(progress);
    }

    void updateLoadingMessage(float percentVal)
    {
        stopLoadingTip();
        float percent = percentVal * 100f;
        string msgToShow = string.Empty;

        // Quarter bands pick the text: 30% shows the second entry. Values of 0 or above 100 leave
        // the message empty.
        if (percent > 0 && percent <= 25)
        {
            msgToShow = appLoadingTexts[0];
        }
        else if (percent > 25 && percent <= 50)
        {
            msgToShow = appLoadingTexts[1];
        }
        else if (percent > 50 && percent <= 75)
        {
            msgToShow = appLoadingTexts[2];
        }
        else if (percent > 75 && percent <= 100)
        {
            msgToShow = appLoadingTexts[3];
        }

        showLog("updateLoadingMessage : percentVal = " + percentVal + " : percent = " + percent + " : msgToShow = " + msgToShow);
        _loadingMessagesTxt.text = msgToShow;
    }

    void updateConnectingMessage()
    {
        stopLoadingTip();
        showLog("updateConnectingMessage : _connectingMsgToDisplay = " + connectingMsgToDisplay);
        _loadingMessagesTxt.text = connectingMsgToDisplay;
    }

    void showLoadingContainer()
    {
        _loadingContainerImg.gameObject.SetActive(true);
        _progressFillImg.fillAmount = 0f;
    }

    void hideLoadingContainer()
    {
        // The three elements start a one-second fade to transparent.
        _loadingContainerImg.CrossFadeAlpha(0, 1f, true);
        _progressFillImg.CrossFadeAlpha(0, 1f, true);
        _progressLoadingTxt.CrossFadeAlpha(0, 1f, true);

        _loadingContainerImg.gameObject.SetActive(false);
        // The null check lets this run every frame after the first without killing the tween
        // twice.
        if (_loadingYoyo != null)
        {
            _loadingYoyo.Kill(true);
            _loadingYoyo = null;
        }
    }

    void playLoadingTip(string tip)
    {
        // A new tip restarts the tip blink; the progress blink is left running.
        stopLoadingTip();
        _loadingTipTxt.text = tip;

        // The tip fade is created only if none is running; stopLoadingTip above has just cleared
        // it.
        if (_loadingTip == null) _loadingTip = DOTween.ToAlpha(() => _loadingTipTxt.color, y => _loadingTipTxt.color = y, 0.4f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    void stopLoadingTip()
    {
        // Clears the tip text as well as stopping its fade.
        _loadingTipTxt.text = string.Empty;
        if (_loadingTip != null)
        {
            _loadingTip.Kill();
            _loadingTip = null;
        }
    }

    void Update()
    {
        // Unity calls this class's Update, so the base call keeps the message and login handlers
        // running.
        base.Update();
        // Before the common assets finish neither branch runs, so the progress callbacks alone set
        // the labels.
        if (LoginHandler.Instance.IsLoginComplete && GameLoader.Instance.HasCommonAssetsLoaded)
        {
            hideLoadingContainer();
            stopLoadingTip();
        }
        else if (!LoginHandler.Instance.IsLoginComplete && GameLoader.Instance.HasCommonAssetsLoaded)
        {
            playLoadingTip("Logging in...");
            updateConnectingMessage();
        }
    }

    void trackAppLoad()
    {
        TrackingData tData = TrackingData.Instance;

        // A launch from a push notification records its reference; other launches send empty
        // fields.
        if (NativeCall.Instance.isNotifLaunch())
        {
            tData.setSt1("PushNotifications");
            tData.setSt2("" + NativeCall.Instance.notifRef());
        }
        else
        {
            tData.setSt1("");
            tData.setSt2("");
        }
        tData.setSt3("" + DeviceData.Instance.deviceID);
        tData.setName("AppLaunch");
        TrackingUtility.getInstance().trackAction(tData);
    }

    void showLog(string msg)
    {
        // Hides ParentController.showLog and prefixes each line with the time and the class name.
        ParentController.showLog(DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
    }
}

/*
 * Shows the info, reminder or expiry popup for the current mega bonus and counts down its
 * remaining time. setData reads the stored MegaBonusDetails and compares its timeLeft deadline
 * with the current clock. It then either starts the countdown or switches every text, colour and
 * animation to the expired layout. The TimeTicker calls intermediateTime when the alert time is
 * reached and timerEnded when the countdown finishes; timerEnded reruns setData to draw the
 * expired state. On expiry setData removes the stored details, so setData must only be called
 * while they are stored. The later handlers read the cached copy instead.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CommonLibrary;
using UnityEngine.UI;

public class MegaBonusPopUp : BasePopup, TimeTicker.MyTimerCallback,TimeTicker.IntermediateTimeCallback
{
    public GameObject newTag;

    public Text bonusAmountText;

    public Text titleText;

    public GameObject expiredText;

    public GameObject expiresInText;

    public Text btnText;

    public TimeTicker txtTimeLeft;

    /// <summary>
    /// Set when the app pauses and used on resume to subtract the time spent in the background from
    /// the countdown.
    /// </summary>
    private DateTime pauseTime;

    public MegaBonusTextHandler bonusTextHolder;

    public MegaBonusTextHandler expiredTextHolder;

    public Image[] chipArray;

    public Animator megaBonusExpiredAnim;

    /// <summary>
    /// Cached by setData. OnBtnClicked, intermediateTime and sendTracking read this copy, so they
    /// keep working after expiry removes the stored message.
    /// </summary>
    CommonMessage.MegaBonusDetails megaBonusDetails;

    private bool mIsExpired = false;

    /// <summary>
    /// animationTimer in milliseconds; setMegaBonusTime divides it by 1000 for the ticker's alert
    /// list.
    /// </summary>
    private long alertTime;

    /// <summary>
    /// True only when the button reads "Play Now" and the bonus has not expired; OnBtnClicked
    /// routes into a game only in that case.
    /// </summary>
    private bool isPlayNow;

    /// <summary>
    /// Tracking St1. setData changes it to "ExpiryPopup" or "ReminderPopup" but never resets it, so
    /// a reused instance keeps the last value.
    /// </summary>
    string popupType = "InfoPopup";
    string location;

    public void setData(string location = "0",bool isAuto = false)
    {
        // Moves the popup first among its siblings, so later siblings draw over it.
        transform.SetAsFirstSibling();
        this.location = location;
        megaBonusDetails = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails>();
        alertTime = megaBonusDetails.animationTimer;
        // timeLeft is treated as an absolute deadline on the same millisecond scale as
        // DateTime.Now.Ticks / TicksPerMillisecond. A deadline 5000 ms ahead gives 5000 and starts
        // a 5 s countdown; zero or less counts as expired.
        long timeLeftMs = megaBonusDetails.timeLeft - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        mIsExpired = timeLeftMs <= 0;
        if (!mIsExpired)
        {
            setMegaBonusTime(timeLeftMs);
        }
        int targetGCount = megaBonusDetails.targetedGCount;
        int currentGCount = megaBonusDetails.currentGCount;
        long bonusAmount = megaBonusDetails.bonusAmount;
        string megaBonusType = "Mega Bonus";
        
        if (megaBonusDetails.gid == GameConstants.GAME_NAME_TEENPATTI)
        {
            megaBonusType = "Teenpatti Mega Bonus";
        }
        else if (megaBonusDetails.gid == GameConstants.GAME_NAME_RUMMY)
        {
            megaBonusType = "Rummy Mega Bonus";
        }
        else if (megaBonusDetails.gid == GameConstants.GAME_NAME_POKER)
        {
            megaBonusType = "Poker Mega Bonus";
        }

        titleText.text = megaBonusType;
        newTag.SetActive(megaBonusDetails.isNew);
        
        // Same 9,999,999 threshold as the collected-bonus popup: larger amounts are normalized,
        // smaller ones localized.
        bonusAmountText.text = bonusAmount > 9999999 ? ConversionUtility.getNormalizedNumber(bonusAmount) : ConversionUtility.getLocalizedNumber(bonusAmount, true);
        bonusTextHolder.gameObject.SetActive(!mIsExpired);
        expiredTextHolder.gameObject.SetActive(mIsExpired);
        txtTimeLeft.gameObject.SetActive(!mIsExpired);
        expiredText.SetActive(mIsExpired);
        expiresInText.SetActive(!mIsExpired);
        isPlayNow = false;
        btnText.text = "Okay";
        // Offers "Play Now" in the lobby of the bonus's own game, or in the main lobby for any
        // game.
        if((megaBonusDetails.gid == GameConstants.GAME_NAME_TEENPATTI && BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTISELECTIONTABLE_INDEX) || (megaBonusDetails.gid == GameConstants.GAME_NAME_RUMMY && BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX) || (megaBonusDetails.gid == GameConstants.GAME_NAME_POKER && BaseController.Instance.currentSceneIndex == BaseController.GAME_POKERLOBBY_INDEX) || BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX) {
            btnText.text = "Play Now";
            isPlayNow = true;
        }

        if (mIsExpired)
        {
            expiredTextHolder.noOfGamesText.text = "You've completed only <color=yellow>" + currentGCount + "</color> out of <color=yellow>" + targetGCount + " games</color>";
            SetGameNameData(expiredTextHolder);
            bonusAmountText.color = Color.grey;
            
            // Expiry forces "Okay" even where "Play Now" was chosen. isPlayNow stays true, but
            // OnBtnClicked rechecks expiry before routing.
            btnText.text = "Okay";
            popupType = "ExpiryPopup";
            megaBonusExpiredAnim.Play("Start", 0, 0);
            megaBonusExpiredAnim.SetBool("IsExpired",true);

            // Inside a game, the in-game mega bonus view is hidden once the bonus has expired, if
            // that view exists.
            if(BaseController.Instance.currentSceneIndex == BaseController.GAME_TEENPATTI_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_RUMMY_INDEX || BaseController.Instance.currentSceneIndex == BaseController.GAME_POKER_INDEX)
            {
                if(GameParentController.Instance.megaBonusView != null)
                {
                    GameParentController.Instance.megaBonusView.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // One or fewer games left reads singular. For example, 1 gives "1 game", 0 gives "0
            // game" and 3 gives "3 games".
            int gameLeft = targetGCount - currentGCount;
            string gameLeftStr = gameLeft + " game";
            if(gameLeft > 1)
            {
                gameLeftStr = gameLeft + " games";
            }

            bonusTextHolder.noOfGamesText.text = "Complete <color=yellow>" + gameLeftStr + "</color>";
            SetGameNameData(bonusTextHolder);
            bonusAmountText.color = Color.yellow;
        }
        setGameSpecificChip();
        // Set after the expiry branch, so an automatic popup is tracked as "ReminderPopup" even
        // when it shows the expired layout.
        if (isAuto)
        {
            popupType = "ReminderPopup";
        }
        // Tracking runs before the stored details are removed, and reads the cached copy in any
        // case.
        sendTracking("GMBSawPopup",popupType,location);
        if (mIsExpired)
        {
            // Clears the stored details and the enabled flag, and records in local storage that
            // the expiry has been shown.
            GameData.Instance.removeSocketMessage<CommonMessage.MegaBonusDetails>();
            GameData.Instance.isMegaBonusEnabled = false;
            LocalStorageUtility.storeLocally("isMegaBonusNewInfoShown", false);
            LocalStorageUtility.storeLocally("isMegaBonusExpiryShown", true);
        }
    }

    /// <summary>
    /// Gives every chip image the same sprite for the bonus's game.
    /// </summary>
    public void setGameSpecificChip() {
        for (int i = 0; i < chipArray.Length;i++) {
            chipArray[i].sprite = UtilLayer.Instance.getChip(megaBonusDetails.gid);
        }
    }

    /// <summary>
    /// Fills a description block with the game name and the minimum boot. A boot of zero or less
    /// hides both the boot text and the chip image's parent.
    /// </summary>
    void SetGameNameData(MegaBonusTextHandler megaBonusTextHandler)
    {
        string gameType = megaBonusDetails.gameType;
        long bootAmount = megaBonusDetails.bootAmount;
        megaBonusTextHandler.gameNameText.text = "in <color=yellow>" + gameType + "</color>";
        if (bootAmount > 0)
        {
            megaBonusTextHandler.chipImg.transform.parent.gameObject.SetActive(true);
            // The boot threshold here is 999,999, lower than the 9,999,999 used for the bonus
            // amount.
            string bootAmtText = (bootAmount > 999999) ? ConversionUtility.getNormalizedNumber(bootAmount) : ConversionUtility.getLocalizedNumber(bootAmount, true);
            megaBonusTextHandler.bootAmtText.text = bootAmtText + " <color=white>or</color> <color=yellow>Higher</color>";

            // For rummy, lobbyId is cast to the rummy lobby enum. Low stakes appends "/pt" to the
            // amount, and extreme stakes replaces it with a fixed 500/pt. Any other lobby keeps
            // the plain text.
            if (megaBonusDetails.gid == GameConstants.GAME_NAME_RUMMY) {
                CommonMessage.LobbyItemList lobbyItemList = GameData.Instance.getSocketMessage<CommonMessage.LobbyItemList>();
                switch ((RummyGameData.RummyLobbyItemList)megaBonusDetails.lobbyId) {
                    case RummyGameData.RummyLobbyItemList.LOW_STAKES_TABLE:
                        megaBonusTextHandler.bootAmtText.text = bootAmtText + "/pt" + " <color=white>or</color> <color=yellow>Higher</color>";
                        break;
                    case RummyGameData.RummyLobbyItemList.EXTREME_STAKES_TABLE:
                        megaBonusTextHandler.bootAmtText.text = 500 + "/pt" + " <color=white>or</color> <color=yellow>Higher</color>";
                        break;
                }
            }
            megaBonusTextHandler.bootAmtText.gameObject.SetActive(true);
        }
        else
        {
            megaBonusTextHandler.bootAmtText.gameObject.SetActive(false);
            megaBonusTextHandler.chipImg.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the popup first, then recomputes expiry from the clock, so a deadline that passed
    /// while the popup was open blocks routing. Routing happens only outside the three in-game
    /// scenes.
    /// </summary>
    public void OnBtnClicked()
    {
        GamePlayUtils.playButtonClickSound();
        hidePopup();
        long timeLeftMs = megaBonusDetails.timeLeft - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        mIsExpired = timeLeftMs <= 0;
        if (BaseController.Instance.currentSceneIndex != BaseController.GAME_TEENPATTI_INDEX && BaseController.Instance.currentSceneIndex != BaseController.GAME_RUMMY_INDEX && BaseController.Instance.currentSceneIndex != BaseController.GAME_POKER_INDEX) {
            if (!mIsExpired && isPlayNow)
            {
                // gid is used as a 1-based index: 1 is "TEEN PATTI", 2 is "RUMMY" and 3 is
                // "POKER".
                string[] gameNames = {"TEEN PATTI","RUMMY","POKER"};
                if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX)
                {
                    PopupLayer.Instance.switchGameObj.SetActive(true);
                    GameData.Instance.isMegaBonus = true;
                    ParentController.Instance.playNowButtonClicked(gameNames[megaBonusDetails.gid - 1]);
                } else
                {
                    // From any other scene, the raw scene index picks the table to open: 4 leads
                    // to teen patti, 6 to rummy and 8 to poker. Any other index keeps the teen
                    // patti default.
                    short sceneIndex = BaseController.GAME_TEENPATTI_INDEX;
                    switch (BaseController.Instance.currentSceneIndex)
                    {
                        case 4:
                            sceneIndex = BaseController.GAME_TEENPATTI_INDEX;
                            break;
                        case 6:
                            sceneIndex = BaseController.GAME_RUMMY_INDEX;
                            break;
                        case 8:
                            sceneIndex = BaseController.GAME_POKER_INDEX;
                            break;
                    }
                    GameData.Instance.isMegaBonus = true;
                    LobbyParentController.Instance.switchGameTable(sceneIndex);
                }
            }
        }
        // Tracked on every click, whether or not the click routed into a game.
        sendTracking("GMBTappedPopupOkay",popupType, location);
    }

    /// <summary>
    /// Unity pause callback. On resume the countdown restarts at total ms minus (elapsed ms plus
    /// paused ms). For example, total 120 s, elapsed 30 s and a 10,000 ms pause give 120000 − 40000
    /// = 80000 ms. Elapsed seconds are cast to whole seconds before scaling.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            pauseTime = System.DateTime.Now;
        }
        else
        {
            long pauseTimeMilliSeconds = (long)(DateTime.Now - pauseTime).TotalMilliseconds;
            if (txtTimeLeft != null && txtTimeLeft.isRunningNow())
            {
                setMegaBonusTime(((long)(txtTimeLeft.getTime() * 1000)) - (((long)txtTimeLeft.getCurrentTime() * 1000) + pauseTimeMilliSeconds));
            }
        }
    }

   

    /// <summary>
    /// Sets the remaining milliseconds and registers this popup for the end callback. It registers
    /// one alert at alertTime/1000 seconds, using integer division, so 30500 ms gives 30. Unlike
    /// the tag, it registers the alert even when less time than alertTime remains.
    /// </summary>
    public void setMegaBonusTime(long milliSecond)
    {
        txtTimeLeft.setTime(milliSecond);
        txtTimeLeft.setMyTimerCallback(this);

        List<long> alertGameTimer = new List<long>();
        alertGameTimer.Add(alertTime / 1000);
        txtTimeLeft.setIntermediateTimerCallback(alertGameTimer, this);

        txtTimeLeft.start();
    }

    public void timerEnded()
    {
        // The deadline has passed, so rerunning setData with location "0" switches to the expired
        // layout and removes the stored details.
        setData("0", false);
        megaBonusExpiredAnim.SetBool("IsExpired", true);
        megaBonusExpiredAnim.Play("Start", 0, 0);
    }

    /// <summary>
    /// Enables the animator. While the deadline is still ahead it plays the warning animation;
    /// otherwise it only marks the animator as expired.
    /// </summary>
    public void intermediateTime(long value)
    {
        megaBonusExpiredAnim.enabled = true;
        long timeLeftMs = megaBonusDetails.timeLeft - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        Debug.LogError("intermediateTime" + timeLeftMs);
        if (timeLeftMs > 0)
        {
            megaBonusExpiredAnim.SetBool("IsExpired", false);
            megaBonusExpiredAnim.Play("ExpiryAnim", 0, 0);
        }
        else
        {
            megaBonusExpiredAnim.SetBool("IsExpired", true);
        }
    }

    /// <summary>
    /// St2 has the same format as on the collected-bonus popup. St3 is gamesLeft_timerText, with
    /// _closeCode added for close events.
    /// </summary>
    private void sendTracking(string name,string popupType,string location,int closeType = 0,bool isClose = false)
    {
        TrackingData trackingData = TrackingData.Instance;
        trackingData.setSt1(popupType);
        trackingData.setSt2(megaBonusDetails.gid + "_" + megaBonusDetails.gameType.Replace(" ","z") + "_" + megaBonusDetails.bootAmount + "_" + megaBonusDetails.targetedGCount + "_" + megaBonusDetails.bonusAmount);
        trackingData.setName(name);
        if (isClose)
        {
            trackingData.setSt3((megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "_" + txtTimeLeft.getText() + "_" + closeType);
        }
        else
        {
            trackingData.setSt3((megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "_" + txtTimeLeft.getText());
        }
        trackingData.setValue(location);
        TrackingUtility.getInstance().trackAction(trackingData);
    }

	/// <summary>
	/// Overrides the default auto-close to 0 seconds; the bonus tag also passes 0 explicitly.
	/// </summary>
	public override void showPopup(float autoCloseInSeconds = 0)
	{
		base.showPopup (autoCloseInSeconds);
	}

    /// <summary>
    /// Uses the same close-code mapping as the collected-bonus popup: 1 for timeout, 2 for close
    /// button, 3 for outside press, 4 for back key, and 0 otherwise.
    /// </summary>
    protected override void popupClosed(CloseType closeType)
    {
        base.popupClosed(closeType);
        int closeTypeValue = 0;
        switch (closeType)
        {
            case CloseType.Timeout:
                closeTypeValue = 1;
                break;
            case CloseType.CloseButton:
                closeTypeValue = 2;
                break;
            case CloseType.OutsidePress:
                closeTypeValue = 3;
                break;
            case CloseType.BackKey:
                closeTypeValue = 4;
                break;
        }

        sendTracking("GMBTappedPopupClose", popupType, location, closeTypeValue, true);
    }
}

/*
 * Drives the mega bonus tag on the play button: the games-left counter, the countdown and one of
 * three animator controllers. setMegaBonusData reads the stored MegaBonusDetails, fills the
 * counter and starts the countdown. Controller 0 is the default, controller 1 applies once the
 * remaining time is within alertTime, and controller 2 applies when all target games are done. The
 * tag is hidden when the bonus has expired without being completed. A click opens MegaBonusPopUp
 * while games remain, or sends a claim request once they are complete.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CommonLibrary;

public class MegaBonusTag : MonoBehaviour, TimeTicker.MyTimerCallback, TimeTicker.IntermediateTimeCallback
{
    [SerializeField]private TimeTicker txtTimeLeft;

    /// <summary>
    /// Needs at least three entries, for the normal, alert and completed states.
    /// </summary>
    [SerializeField]private RuntimeAnimatorController[] controller;

    /// <summary>
    /// Fetched in setMegaBonusData. intermediateTime uses it, so setMegaBonusData must run before
    /// the timer starts.
    /// </summary>
    PlayButtonBottomTag bottomTag;

    CommonMessage.MegaBonusDetails megaBonusDetails;

    public Button bottomTagBtn;
    [SerializeField]
    private Sprite bgTag;
    [SerializeField]
    private Sprite bgTagRummy;
    [SerializeField]
    private Image tag;
    void Start () {
	}

    /// <summary>
    /// animationTimer in milliseconds, the remaining-time threshold for the alert state.
    /// </summary>
    private long alertTime;

    public void setMegaBonusData()
    {
        bottomTag = GetComponent<PlayButtonBottomTag>();
        bottomTagBtn.enabled = true;

        // In the point rummy lobby the tag moves to y = 300 and uses the rummy background sprite.
        if(BaseController.Instance.currentSceneIndex == BaseController.GAME_POINTRUMMYLOBBY_INDEX)
        {
            bottomTag.transform.localPosition = new Vector2(bottomTag.transform.localPosition.x,300);
            tag.sprite = bgTagRummy;
        }
        megaBonusDetails = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails>();
        alertTime = megaBonusDetails.animationTimer;
        bottomTag.megaBonusAnimator.enabled = true;
        long megaBonusExpireIn = megaBonusDetails.timeLeft - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        // A completed bonus stays visible even after its deadline. In that case the remaining time
        // passed to setMegaBonusTime can be zero or negative.
        if (megaBonusExpireIn > 0 || megaBonusDetails.currentGCount >= megaBonusDetails.targetedGCount)
        {
            // Only exactly one game left reads "Game"; zero or several read "Games".
            if (megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount == 1)
            {
                bottomTag.txtGames.text = "Game";
            }
            else
            {
                bottomTag.txtGames.text = "Games";
            }
            bottomTag.txtGameLeftNum.text = (megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "";
            setMegaBonusTime(megaBonusExpireIn);
            bottomTag.megaBonusAnimator.runtimeAnimatorController = controller[0];
            // The completion check comes after the alert check, so a completed bonus shows
            // controller 2 even inside the alert window. For example, with alertTime 60000 and
            // 45000 ms left, an incomplete bonus gets controller 1.
            if (megaBonusExpireIn <= alertTime)
            {
                bottomTag.megaBonusAnimator.runtimeAnimatorController = controller[1];
            }

            if(megaBonusDetails.currentGCount >= megaBonusDetails.targetedGCount)
            {
                bottomTag.megaBonusAnimator.runtimeAnimatorController = controller[2];
            }
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// pauseTime is the paused duration in milliseconds, taken off the remaining time with the same
    /// formula as the popup's resume handler.
    /// </summary>
    public void onAppResume(long pauseTime)
    {
        if(txtTimeLeft != null && txtTimeLeft.isRunningNow())
        {
            setMegaBonusTime(((long)(txtTimeLeft.getTime() * 1000)) - (((long)txtTimeLeft.getCurrentTime() * 1000) + pauseTime));
        }
    }

    public void setMegaBonusTime(long milliSecond)
    {
        txtTimeLeft.setTime(milliSecond);
        // The alert is registered only while more than alertTime remains. Otherwise the alert
        // moment has passed, and setMegaBonusData has already chosen controller 1.
        if (milliSecond > alertTime)
        {
            List<long> alertGameTimer = new List<long>();
            alertGameTimer.Add(alertTime / 1000);
            txtTimeLeft.setIntermediateTimerCallback(alertGameTimer, this);
        }
        txtTimeLeft.setMyTimerCallback(this);
        txtTimeLeft.start();
    }

    public void timerEnded()
    {
        // Hides the tag when the countdown ends, including for a completed bonus whose countdown
        // was still running.
        gameObject.SetActive(false);
    }

    public void onMegaBonusClick()
    {
        GamePlayUtils.playButtonClickSound();
        // Reads the stored message rather than the cached field; when none is stored, only the
        // click sound plays.
        CommonMessage.MegaBonusDetails megaBonusDetails = GameData.Instance.getSocketMessage<CommonMessage.MegaBonusDetails>();
        if(megaBonusDetails != null)
        {

            TrackingData trackingData = TrackingData.Instance;
            string value = "1";
            if (BaseController.Instance.currentSceneIndex == BaseController.GAME_MAINLOBBY_INDEX)
            {
                value = "0";
            }
            if (megaBonusDetails.targetedGCount > megaBonusDetails.currentGCount)
            {
                // While games remain, opens the info popup with location "0" in the main lobby and
                // "1" elsewhere.
                MegaBonusPopUp megaBonusPopup = PrefabInstantiator.Instance.getLoadedPrefab<MegaBonusPopUp>(PopupLayer.Instance.layer1);
                megaBonusPopup.setData(value);
                megaBonusPopup.showPopup(0f);
                trackingData.setName("GMBTappedBonusInfo");
                trackingData.setSt3((megaBonusDetails.targetedGCount - megaBonusDetails.currentGCount) + "_" + txtTimeLeft.getText());
            }
            else
            {
                // Once all games are done, sends the claim request, clears the new-info flag and
                // hides the tag.
                CommonMessage.MegaBonusClaimRequest megaBonusClaimRequest = new CommonMessage.MegaBonusClaimRequest();
                LocalStorageUtility.storeLocally("isMegaBonusNewInfoShown", false);
                MessageHandler.Instance.sendMessage(megaBonusClaimRequest);
                gameObject.SetActive(false);
                trackingData.setName("GMBTappedCollectBonus");
                trackingData.setSt3("" + megaBonusDetails.bonusAmount);
            }
            // St2 uses the same gid_gameType_boot_target_bonus format as the popups, set after
            // either branch.
            trackingData.setSt2(megaBonusDetails.gid + "_" + megaBonusDetails.gameType.Replace(" ", "z") + "_" + megaBonusDetails.bootAmount + "_" + megaBonusDetails.targetedGCount + "_" + megaBonusDetails.bonusAmount);
            trackingData.setValue(value);
            TrackingUtility.getInstance().trackAction(trackingData);
        }
    }

    public void intermediateTime(long value)
    {
        // A completed bonus keeps its completed animation.
        if (megaBonusDetails.currentGCount < megaBonusDetails.targetedGCount)
            bottomTag.megaBonusAnimator.runtimeAnimatorController = controller[1];
    }
}

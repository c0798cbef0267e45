/*
 * Shows a deals rummy tournament result: a badge for places 1 to 3, the chips won, and the buttons
 * that suit the current scene. It then animates chips and credits them to the header. setData must
 * run before showPopup, because showPopup and every tracking path read the stored TrnPlayerDet.
 * showPopup starts a timed chain through Invoke: the chip fly object turns on at 1 s, a collection
 * sound plays at 1.6 s, and the header update runs 1 s after the sound. Each close event carries
 * the chips won only for a knocked-out player. hidePopup resets the badges and the shared open
 * flag.
 */
using RummyMessage;
using UnityEngine;
using UnityEngine.UI;

public class DealsRummyTournamentResultPopup : BasePopup
{
    [SerializeField]
    private Image rank1;
    [SerializeField]
    private Image rank2;
    [SerializeField]
    private Image rank3;
    [SerializeField]
    private Image winnerCup;
    [SerializeField]
    private Image runnerCup;
    [SerializeField]
    private Text chipValueTxt;
    [SerializeField]
    private Image chip;
    [SerializeField]
    private Button okayBtn;
    [SerializeField]
    private Button continueBtn;
    [SerializeField]
    private Button lobbyBtn;
    [SerializeField]
    private GameObject chipFlyAnim;
    /// <summary>
    /// Result for the local player. setData sets it, and showPopup, every tracking path and the
    /// delayed header update read it.
    /// </summary>
    private TrnPlayerDet trnPlayerDet;
    /// <summary>
    /// Close code that popupClosed reports for unmatched CloseType values. This class never
    /// reassigns it, so it stays CLOSE_TAP_SCREEN.
    /// </summary>
    private int closeType = (int)CLOSE_TYPE.CLOSE_TAP_SCREEN;

    /// <summary>
    /// Only the player details are kept. The rank badge, chip text and buttons are all derived from
    /// them at once.
    /// </summary>
    public void setData(TrnPlayerDet trnPlayerDet, int tournamentType, bool isKnockedOut)
    {
        this.trnPlayerDet = trnPlayerDet;
        showRank();
        updateChips();
        showButtons();
    }

    /// <summary>
    /// Only activates buttons. The tournament lobby gets Okay, the rummy game gets Continue and
    /// Lobby, and other scenes get none; no path in this class turns them off.
    /// </summary>
    private void showButtons()
    {
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.TOURNAMENT_LOBBY_SCENE)
        {
            okayBtn.gameObject.SetActive(true);
        }
        else if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            continueBtn.gameObject.SetActive(true);
            lobbyBtn.gameObject.SetActive(true);
        }
    }

    private void showRank()
    {
        // A player still ACTIVE, or placed 4th or worse, gets no badge. For example, a KNOCKED_OUT
        // player with rank 2 lights rank2 only. A rank below 1 matches no case and shows nothing.
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.ACTIVE || trnPlayerDet.rank > 3)
        {
            return;
        }

        switch (trnPlayerDet.rank)
        {
            case 1:
                rank1.gameObject.SetActive(true);
                break;
            case 2:
                rank2.gameObject.SetActive(true);
                break;
            case 3:
                rank3.gameObject.SetActive(true);
                break;
        }
    }
    
    private void updateChips()
    {
        long totalChips = trnPlayerDet.chipsWon;
        string normalizedNumber = string.Empty;
        // Amounts below ten million are printed in full localized form. For example, 9,999,999 is
        // shown whole, while 10,000,000 goes through getNormalizedNumber with arguments 2 and 4.
        if (totalChips < 10000000)
        {
            normalizedNumber = ConversionUtility.getLocalizedNumber(totalChips);
        }
        else
        {
            normalizedNumber = ConversionUtility.getNormalizedNumber(totalChips, 2, 4);
        }
        chipValueTxt.text = normalizedNumber;
    }

    public void onOkayBtnClick()
    {
        GamePlayUtils.playButtonClickSound();
        TrackingData trackOutputMap = TrackingData.Instance;
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        trackOutputMap.setSt3("" + ((int)CLOSE_TYPE.OK_TAP));
        trackOutputMap.setName("DRResultClose");
        // Only a knocked-out player reports chipsWon as the event value; any other status reports
        // "0".
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT)
        {
            trackOutputMap.setValue(trnPlayerDet.chipsWon + "");
        }
        else
        {
            trackOutputMap.setValue("0");
        }
        TrackingUtility.getInstance().trackAction(trackOutputMap);
        hidePopup();
    }

    public override void hidePopup()
    {
        // Clears the shared open flag and turns off all three badges before the base class hides
        // the popup, so the next setData starts with none lit.
        RummyGameData.Instance.isDRResultPopupOpened = false;
        this.rank1.gameObject.SetActive(false);
        this.rank2.gameObject.SetActive(false);
        this.rank3.gameObject.SetActive(false);
        base.hidePopup();
    }

    /// <summary>
    /// Turns the base CloseType into the St3 close code. Unmatched types fall back to the closeType
    /// field, and the value rule is the same as the button paths.
    /// </summary>
    protected override void popupClosed(BasePopup.CloseType closeType)
    {
        TrackingData trackOutputMap = TrackingData.Instance;
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        switch (closeType)
        {
            case CloseType.OutsidePress:
                trackOutputMap.setSt3((int)CLOSE_TYPE.OUTSIDE_PRESS + "");
                break;
            case CloseType.BackKey:
                trackOutputMap.setSt3((int)CLOSE_TYPE.BACK_KEY + "");
                break;
            case CloseType.Timeout:
                trackOutputMap.setSt3((int)CLOSE_TYPE.TIME_OUT + "");
                break;
            default:
                trackOutputMap.setSt3(this.closeType + "");
                break;
        }
        trackOutputMap.setName("DRResultClose");
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT)
        {
            trackOutputMap.setValue(trnPlayerDet.chipsWon + "");
        }
        else
        {
            trackOutputMap.setValue("0");
        }
        TrackingUtility.getInstance().trackAction(trackOutputMap);
    }

    /// <summary>
    /// Reached by name through Invoke 1.6 s after showPopup. It plays the chip sound and then
    /// schedules the header update, which lands 2.6 s after showing.
    /// </summary>
    public void delayedChipColideSound()
    {
        AudioPlayer.instance.playSound(AudioPlayer.instance.CHIPS_COLLECTION, 0);
        // Invoke finds the method by its name string, so renaming updateChipsOnHeaderBar,
        // playChipFlyingAnim or this method means changing these strings too.
        Invoke("updateChipsOnHeaderBar", 1.0f);
    }

    public override void showPopup(float autoCloseInSeconds = 0)
    {
        base.showPopup(autoCloseInSeconds);
        float delayTime = 1;
        // The fly object is switched off first, so playChipFlyingAnim turns it back on one second
        // later instead of it being active from the start.
        chipFlyAnim.SetActive(false);
        Invoke("playChipFlyingAnim", delayTime);
        Invoke("delayedChipColideSound", delayTime + 0.6f);
        TrackingData trackOutputMap = TrackingData.Instance;
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        trackOutputMap.setName("DRResultShow");
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT)
        {
            trackOutputMap.setValue(trnPlayerDet.chipsWon + "");
        }
        else
        {
            trackOutputMap.setValue("0");
        }
        TrackingUtility.getInstance().trackAction(trackOutputMap);
    }

    private void playChipFlyingAnim()
    {
        chipFlyAnim.SetActive(true);
    }

    private void updateChipsOnHeaderBar()
    {
        // Hands chipsWon to RummyGameController once the collection sound has played.
        RummyGameController.Instance.updateChipsAfterTournamentPopup(trnPlayerDet.chipsWon);
    }

    public void onLobbyBtnClick()
    {
        GamePlayUtils.playButtonClickSound();
        TrackingData trackOutputMap = TrackingData.Instance;
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        // The lobby button reports the same close code as a screen tap.
        trackOutputMap.setSt3("" + ((int)CLOSE_TYPE.CLOSE_TAP_SCREEN));
        trackOutputMap.setName("DRResultClose");
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT)
        {
            trackOutputMap.setValue(trnPlayerDet.chipsWon + "");
        }
        else
        {
            trackOutputMap.setValue("0");
        }
        TrackingUtility.getInstance().trackAction(trackOutputMap);
        
        // Hides first, then asks the parent controller to return to the lobby; Continue and Okay
        // only hide.
        hidePopup();
        GameParentController.Instance.onExitToLobbyClicked();
    }

    public void onContinueClick()
    {
        GamePlayUtils.playButtonClickSound();
        TrackingData trackOutputMap = TrackingData.Instance;
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        trackOutputMap.setSt3("" + ((int)CLOSE_TYPE.CONTINUE_TAP));
        trackOutputMap.setName("DRResultClose");
        if (trnPlayerDet.status == (int)TrnPlayerDet.PlayerTostatus.KNOCKED_OUT)
        {
            trackOutputMap.setValue(trnPlayerDet.chipsWon + "");
        }
        else
        {
            trackOutputMap.setValue("0");
        }
        TrackingUtility.getInstance().trackAction(trackOutputMap);

        hidePopup();
    }
}

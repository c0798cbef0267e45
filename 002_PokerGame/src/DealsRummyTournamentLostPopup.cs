/*
 * Shows a losing player's finishing place in a deals rummy tournament and sends analytics events
 * when the popup opens and closes. setData stores the rank, writes the place text and turns on the
 * buttons that suit the current scene. Each button handler plays a click sound, fills the shared
 * TrackingData singleton with a scene tag, a close code and the DRResultClose name, sends it, then
 * hides the popup. popupClosed turns the base CloseType into the same close codes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DealsRummyTournamentLostPopup : BasePopup
{
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private Button okayBtn;
    [SerializeField]
    private Button continueBtn;
    [SerializeField]
    private Button lobbyBtn;
    private int rank;
    /// <summary>
    /// Close code that popupClosed reports for any CloseType other than OutsidePress, BackKey or
    /// Timeout. This class never reassigns it, so it stays CLOSE_TAP_SCREEN.
    /// </summary>
    private int closeType = (int)CLOSE_TYPE.CLOSE_TAP_SCREEN;


    /// <summary>
    /// Call this before the popup is seen, since it writes the place text and picks which buttons
    /// show.
    /// </summary>
    public void setData(int rank)
    {
        this.rank = rank;
        updateInfo();
        showButtons();
    }

    private void showButtons()
    {
        // Buttons are only switched on here, never off. The tournament lobby gets Okay alone, the
        // rummy game gets Continue and Lobby, and any other scene gets none.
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

    public override void showPopup(float autoCloseInSeconds = 0)
    {
        base.showPopup(autoCloseInSeconds);
        TrackingData trackOutputMap = TrackingData.Instance;
        // Every scene other than the rummy game is tagged as Lobby, including scenes where no
        // button was shown.
        if (BaseController.Instance.currentSceneIndex == (int)SceneNames.RUMMY_GAME_SCENE)
        {
            trackOutputMap.setSt2("Game");
        }
        else
        {
            trackOutputMap.setSt2("Lobby");
        }
        trackOutputMap.setName("DRResultShow");
        trackOutputMap.setValue("0");
        TrackingUtility.getInstance().trackAction(trackOutputMap);
    }

    private void updateInfo()
    {
        // Ranks 1 to 5 have their own ordinal; later ones end in "th".
        string rankText = string.Empty;
        Debug.Log("before rank rank : " + rankText);
        // For example, rank 7 falls to the default case and gives "7th", so the text reads "You've
        // finished in 7th place."
        switch (rank)
        {
            case 1:
                rankText = "1st";
                break;
            case 2:
                rankText = "2nd";
                break;
            case 3:
                rankText = "3rd";
                break;
            case 4:
                rankText = "4th";
                break;
            case 5:
                rankText = "5th";
                break;
            default:
                rankText = rank + "th";
                break;
        }
        Debug.Log("after rank rank : " + rankText);
        infoText.text = "You've finished in " + rankText + " place.";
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
        // The lobby button reports the same close code as a screen tap rather than a code of its
        // own.
        trackOutputMap.setSt3("" + ((int)CLOSE_TYPE.CLOSE_TAP_SCREEN));
        trackOutputMap.setName("DRResultClose");
        trackOutputMap.setValue("0");
        TrackingUtility.getInstance().trackAction(trackOutputMap);

        // Unlike Continue and Okay, this path also leaves for the lobby once the popup is hidden.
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
        trackOutputMap.setValue("0");
        TrackingUtility.getInstance().trackAction(trackOutputMap);

        hidePopup();
    }

    /// <summary>
    /// Turns the base CloseType into the numeric code sent as St3. Any type not listed falls back
    /// to the closeType field.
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
        trackOutputMap.setValue("0");
        TrackingUtility.getInstance().trackAction(trackOutputMap);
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
        trackOutputMap.setValue("0");
        TrackingUtility.getInstance().trackAction(trackOutputMap);
        hidePopup();
    }
}

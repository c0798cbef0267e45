/*
 * Shows and updates a bonus button for tables without limits, and claims the bonus when it is
 * clicked. onMessage handles each claim response: it decides visibility from the response and the
 * stored table info, updates the count and glowing highlight, may show a popup once, and records a
 * tracking event. A click sends a claim message built from the stored table info and the current
 * player, and records its own tracking event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NoLimitBonusBtn : MonoBehaviour
{
    private string CLASSNAME = "NoLimitBonusBtn";
    public Button button;
    public Image glow;
    public Text text;
    Tween tween;
    int countVal;

    public TeenpattiGameController tpontroller;

    public void onButtonClick()
    {
        GamePlayUtils.playButtonClickSound();
        sendClaimNoLimitBonus();
    }

    /// <summary>
    /// noLimit is true only when table info exists and chaalLimit or potLimit is zero or less.
    /// Without table info the button stays hidden. The controller is stored here for use by the
    /// popups.
    /// </summary>
    public void onMessage(bool isServer, CommonMessage.ClaimNoLimitBonusResponse claimNoLimitBonusResponse, TeenpattiGameController tpontroller)
    {
        this.tpontroller = tpontroller;
        TeenpattiMessage.TableInfo tableInfo = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>();
        bool noLimit = false;
        if (tableInfo != null)
        {
            bool hasLimits = (tableInfo.chaalLimit > 0 && tableInfo.potLimit > 0);
            if (!hasLimits)
            {
                noLimit = true;
            }
        }

        if (claimNoLimitBonusResponse != null)
        {
            bool isNolimitBonusEnabled = claimNoLimitBonusResponse.nolimitBonusEnabled;
            showLog("onMessage : isNolimitBonusEnabled = " + isNolimitBonusEnabled + " : noLimit = " + noLimit);
            button.gameObject.SetActive(isNolimitBonusEnabled && noLimit);
            // The count and glow update whenever the bonus is enabled, even if the button is
            // hidden because the table has limits.
            if (isNolimitBonusEnabled)
            {
                updateNoLimitBonusButton(claimNoLimitBonusResponse.gcount, claimNoLimitBonusResponse.bonusEnable);
            }
        }

        if (claimNoLimitBonusResponse != null && tableInfo != null)
        {
            // The popup needs both the response and the table info. showpopup is cleared on the
            // response object, so passing the same response again does not reopen the popup.
            if (noLimit && claimNoLimitBonusResponse.showpopup)
            {
                showNoLimitBonusPopup(claimNoLimitBonusResponse);
                claimNoLimitBonusResponse.showpopup = false;
            }
        }
        TrackingData trackingData = TrackingData.Instance;
        trackingData.setSt1("SourceChips");
        // Without a bonus response the count is sent empty; AccountDetailResponse is read without
        // checking for null.
        trackingData.setSt2(claimNoLimitBonusResponse != null ? claimNoLimitBonusResponse.gcount.ToString() : string.Empty);
        // countVal is the last count given to updateNoLimitBonusButton, or 0 before any update.
        string st3 = countVal.ToString();
        trackingData.setSt3(st3);
        trackingData.setName("NoLimitBonus");
        CommonMessage.AccountDetailResponse response = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
        string value = response.chipsStck.ToString();
        trackingData.setValue(value);
        TrackingUtility.getInstance().trackAction(trackingData);

    }

    /// <summary>
    /// If chips is more than 0, it opens the bonus window with the chip amount and the number of
    /// games until the next bonus; otherwise it shows the games-left popup.
    /// </summary>
    private void showNoLimitBonusPopup(CommonMessage.ClaimNoLimitBonusResponse claimNoLimitBonusResponse)
    {
        if (claimNoLimitBonusResponse.chips > 0)
        {
            tpontroller.showLobbyBonusWindow(BonusWindow.WindowType.NL_BONUS_TITLE_NAME, "Next bonus is available after " + claimNoLimitBonusResponse.gcount + " games", claimNoLimitBonusResponse.chips);
        }
        else
        {
            tpontroller.showBonusCountLeft(claimNoLimitBonusResponse.gcount);
        }
    }

    /// <summary>
    /// Kills the previous glow tween before starting a new one and resets the glow to opaque white.
    /// When the bonus is enabled, the alpha fades from 1 to 0 over 0.5 s and back, repeating
    /// forever; otherwise the glow is hidden.
    /// </summary>
    private void updateNoLimitBonusButton(int count, bool bonusEnable)
    {
        countVal = count;
        if (tween != null)
            tween.Kill();
        Color opaqueWhite = new Color();
        opaqueWhite.r = 1f;
        opaqueWhite.g = 1f;
        opaqueWhite.b = 1f;
        opaqueWhite.a = 1f;

        glow.color = opaqueWhite;
        Color clearWhite = new Color();
        clearWhite.r = 1f;
        clearWhite.g = 1f;
        clearWhite.b = 1f;
        clearWhite.a = 0f;

        text.text = string.Empty + count;
        if (bonusEnable)
        {
            glow.enabled = true;
            tween = DOTween.To(() => glow.color, x => glow.color = x, clearWhite, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            glow.enabled = false;
        }
    }

    /// <summary>
    /// The limit type and game id are both fixed at 1. receiverID is read from the stored
    /// TableInfo, so table info must already have been received.
    /// </summary>
    private void sendClaimNoLimitBonus()
    {
        int limittype = 1;
        long receiverId = GameData.Instance.getSocketMessage<TeenpattiMessage.TableInfo>().receiverID;
        long playerId = CommonLibrary.UserData.Instance.playerID;
        int gid = 1;
        int chipstype = limittype;
        CommonMessage.ClaimNoLimitBonus claimNoLimitBonus = new CommonMessage.ClaimNoLimitBonus();
        claimNoLimitBonus.receiverID = receiverId;
        claimNoLimitBonus.playerID = playerId;
        claimNoLimitBonus.gid = gid;
        claimNoLimitBonus.chipstype = chipstype;
        MessageHandler.Instance.sendMessage(claimNoLimitBonus);

        TrackingData trackingData = TrackingData.Instance;
        trackingData.setSt1("NoLimitBonus");
        trackingData.setSt2(string.Empty);
        string st3 = countVal.ToString();
        trackingData.setSt3(st3);
        trackingData.setName("ClickedBonus");
        CommonMessage.AccountDetailResponse response = GameData.Instance.getSocketMessage<CommonMessage.AccountDetailResponse>();
        string value = response.chipsStck.ToString();
        trackingData.setValue(value);
        TrackingUtility.getInstance().trackAction(trackingData);
    }

    void showLog(string msg)
    {
        ParentController.showLog(getLogString(msg));
    }

    string getLogString(string msg)
    {
        return (System.DateTime.Now.ToString("h:mm:ss:fff tt") + " : " + CLASSNAME + " : " + msg);
    }
}

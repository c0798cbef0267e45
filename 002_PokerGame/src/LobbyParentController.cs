using System.Collections;
using CommonMessage;
using UnityEngine;

/// <summary>
/// Base of the lobby scene controllers.
/// </summary>
public class LobbyParentController : ParentController
{
    public PlayNowButtons playNowButtons;

    public GameObject layer1;

    public LobbyBonusScript lobbyBonusScript;

    public static LobbyParentController Instance
    {
        get
        {
            return instance as LobbyParentController;
        }
    }

    protected void Start()
    {
    }

    protected void addBonusWindow()
    {
    }

    public virtual void showAdhocMaxPopup()
    {
    }

    protected virtual void sendTemplateRequest()
    {
    }

    protected virtual void addPlayNowButtons()
    {
    }

    public void selectedNoLimitTemplate(TemplateDetailResponse template, bool isEnabled)
    {
    }

    public void showRateUsPopup(bool b)
    {
    }

    public void switchGameTable(short sceneIndex)
    {
    }

    public IEnumerator ShowBtnShrinkAnim()
    {
        yield break;
    }

    public void resetPlayerProfilePosition()
    {
    }

    public void showZaprCustomPopup()
    {
    }

    public void ShowVideoResponse(VideoToShowResponse response)
    {
    }

    public void onClaimDetailResponse(ClaimDetailResponse response)
    {
    }

    public void showConversionPopup(CommonAccountUxResponse response)
    {
    }

    public void showAutoRateUsPopup(PopupList list)
    {
    }

    public void showAutoInviteFriendPopup(PopupList list)
    {
    }

    public void showInviteFriendBonusPopup(InviteFriendBonusPopup popup)
    {
    }
}

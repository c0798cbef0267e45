using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the in-game switch popup offering another game.
/// </summary>
public class SwitchGameBtnScript : MonoBehaviour
{
    /// <summary>By 1-based game id less 1, as SwitchLobbyBtnScript names them.</summary>
    private static readonly string[] GAME_NAMES = { "TEEN PATTI", "RUMMY", "POKER" };

    private int itemIndex;

    public Button buttonBgImg;

    public Image buttonTextImg;

    public Text tableType;

    public Text gameChips;

    public Text bonusTxt;

    public Image bonuschipsImg;

    public Image gameChipsImg;

    public GameObject bonusTag;

    /// <summary>index is the row's option in SwitchPopUpResponseCommon, set each time the popup is filled.</summary>
    public void SetData(int index)
    {
        itemIndex = index;
    }

    /// <summary>
    /// A tap takes the row's offer: the server is told of the switch from this table's template to the offered game,
    /// whose lobby then opens, as the back menu's game icons do.
    /// </summary>
    public void btnClicked()
    {
        SwitchTableDetailCommon option = SwitchPopUpResponseCommon.Instance.availableSwitchOPtion[itemIndex];
        PopupLayer.Instance.switchGameObj.SetActive(true);
        GameData.Instance.isSwitchGame = true;
        GameData.Instance.switchGameItem = itemIndex;
        ParentController.Instance.sendSwitchHandlerReq(GameData.Instance.currTemplateID, option.targetGid, 0);
        ParentController.Instance.playNowButtonClicked(GAME_NAMES[option.targetGid - 1]);
        GetComponentInParent<SwitchPopupScript>().hidePopup();
    }
}

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the game scripts.
/// </summary>
public class GamePlayUtils
{
    private static readonly GamePlayUtils instance = new GamePlayUtils();

    public static GamePlayUtils Instance
    {
        get
        {
            return instance;
        }
    }

    public static void playButtonClickSound()
    {
        AudioPlayer.instance.playSound(AudioPlayer.instance.BUTTON_CLICK);
    }

    /// <summary>The game analytics events name: 0 in the main lobby.</summary>
    public int getTrackGameID()
    {
        return GameData.Instance.gameId;
    }

    public bool hasChildren(GameObject go)
    {
        return go.transform.childCount > 0;
    }

    public void sendAccountDetails(short gameId)
    {
        CommonMessage.AccountDetailRequest request = new CommonMessage.AccountDetailRequest();
        request.gid = gameId;
        MessageHandler.Instance.sendMessage(request);
    }

    /// <summary>
    /// Shows the switch offer kept in SwitchPopUpResponseCommon when showPopUp is 1, closing by
    /// itself after autoclosure ms: the lobby's popup in a lobby, the table's at a table.
    /// </summary>
    public void showSwitchOffer(bool inLobby, int showPopUp, long autoclosure)
    {
        if (showPopUp != 1)
        {
            return;
        }
        if (inLobby)
        {
            SwithLobbyPopupScript lobbyPopup = PrefabInstantiator.Instance.getLoadedPrefab<SwithLobbyPopupScript>(PopupLayer.Instance.layer1);
            lobbyPopup.setSwitchPopResData();
            lobbyPopup.showPopup(autoclosure / 1000);
        }
        else
        {
            SwitchPopupScript tablePopup = PrefabInstantiator.Instance.getLoadedPrefab<SwitchPopupScript>(PopupLayer.Instance.layer1);
            tablePopup.setSwitchPopResData();
            tablePopup.showPopup(autoclosure / 1000);
        }
    }

    /// <summary>Closes every popup of the popup layers at once.</summary>
    public void removeAllPopups()
    {
        PopupLayer layer = PopupLayer.Instance;
        foreach (Transform popupLayer in new Transform[] { layer.layer1, layer.layer2, layer.layer3 })
        {
            foreach (BasePopup popup in popupLayer.GetComponentsInChildren<BasePopup>(true))
            {
                popup.HidePopupWithoutAnim();
            }
        }
    }

    /// <summary>Runs action after seconds on the frame clock.</summary>
    public void executeAfterTime(float seconds, Action action)
    {
        BaseController.Instance.StartCoroutine(runAfter(seconds, action));
    }

    private IEnumerator runAfter(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    public void setAlpha(Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}

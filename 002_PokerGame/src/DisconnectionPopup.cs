using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup shown while the connection to the server is lost: RECONNECT while the auto-reconnect
/// timer retries, REFRESH (with a refresh button) when the player has to reconnect. It is dismissed
/// when the socket connects again.
/// </summary>
public class DisconnectionPopup : BasePopup
{
    public enum DisconnectionStates
    {
        REFRESH,
        RECONNECT
    }

    [SerializeField]
    Text messageText;

    [SerializeField]
    Button refreshButton;

    private static DisconnectionPopup instance;

    public static DisconnectionPopup getInstance(bool create)
    {
        if (instance == null && create)
        {
            instance = PrefabInstantiator.Instance.getLoadedPrefab<DisconnectionPopup>(PopupLayer.Instance.layer3);
            instance.refreshButton.onClick.AddListener(instance.onRefreshClick);
            instance.showPopup();
        }
        return instance;
    }

    public void dismiss()
    {
        instance = null;
        HidePopupWithoutAnim();
    }

    public void setState(DisconnectionStates state)
    {
        messageText.text = state == DisconnectionStates.RECONNECT ? "Connection lost. Reconnecting..." : "Connection lost. Tap refresh to connect again.";
        refreshButton.gameObject.SetActive(state == DisconnectionStates.REFRESH);
    }

    void onRefreshClick()
    {
        GamePlayUtils.playButtonClickSound();
        setState(DisconnectionStates.RECONNECT);
        MessageHandler.Instance.startAutoReconnect();
    }
}

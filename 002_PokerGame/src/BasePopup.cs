using CommonLibrary;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every popup: opening, closing and the reason a popup was closed. A popup closed by its
/// close button, the back key, a tap outside or its auto-close time reports popupClosed, then runs
/// popupCloseCallback when one is set, else hides. Hiding shrinks it (into openClosePoint when one
/// is set) and deactivates it, so it can be shown again.
/// </summary>
public class BasePopup : MonoBehaviour
{
    public enum CloseType
    {
        BYUSER,
        Timeout,
        CloseButton,
        OutsidePress,
        BackKey,
        CLOSE_BUTTON = CloseButton
    }

    [SerializeField]
    protected Text headerText;

    [SerializeField]
    protected Button closeButton;

    public CommonData.GenericCallback popupCloseCallback;

    public GameObject openClosePoint;

    public string setHeaderText
    {
        set
        {
            headerText.text = value;
        }
    }

    public Vector2 resizePopup
    {
        set
        {
            ((RectTransform)transform).sizeDelta = value;
        }
    }

    /// <summary>The close button sits in the popup's top left or top right corner.</summary>
    public PopupPrefab.CloseButtonPlace setCloseBtnPlace
    {
        set
        {
            RectTransform place = (RectTransform)closeButton.transform;
            place.anchorMin = place.anchorMax = new Vector2(value == PopupPrefab.CloseButtonPlace.LEFT ? 0 : 1, 1);
        }
    }

    /// <summary>The popup stands against the left or the right edge of the screen.</summary>
    public PopupPrefab.PopupPlace setPopupPlace
    {
        set
        {
            RectTransform place = (RectTransform)transform;
            place.anchorMin = place.anchorMax = place.pivot = new Vector2(value == PopupPrefab.PopupPlace.LEFT ? 0 : 1, 0.5f);
        }
    }

    private bool closeButtonWired;

    /// <summary>Where the popup stands when open, kept while it is minimised into openClosePoint.</summary>
    private Vector3? openPosition;

    public virtual void showPopup(float autoCloseInSeconds = 0)
    {
        if (!closeButtonWired)
        {
            closeButtonWired = true;
            closeButton.onClick.AddListener(() => closePopup(CloseType.CloseButton));
        }
        if (openPosition.HasValue)
        {
            transform.localPosition = openPosition.Value;
        }
        openPosition = transform.localPosition;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        setPopupView();
        startPopupOpen();
        if (autoCloseInSeconds > 0)
        {
            Invoke("closeOnTimeout", autoCloseInSeconds);
        }
    }

    public virtual void hidePopup()
    {
        CancelInvoke("closeOnTimeout");
        transform.DOScale(Vector3.zero, 0.2f).OnComplete(HidePopupWithoutAnim);
        if (openClosePoint != null)
        {
            transform.DOMove(openClosePoint.transform.position, 0.2f);
        }
    }

    public void HidePopupWithoutAnim()
    {
        gameObject.SetActive(false);
    }

    protected void closePopup(CloseType closeType)
    {
        popupClosed(closeType);
        if (popupCloseCallback != null)
        {
            popupCloseCallback();
        }
        else
        {
            hidePopup();
        }
    }

    void closeOnTimeout()
    {
        closePopup(CloseType.Timeout);
    }

    protected virtual void popupClosed(CloseType closeType)
    {
        ParentController.showLog(GetType().Name + " : closed by " + closeType);
    }

    protected virtual void startPopupOpen()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.2f);
    }

    protected virtual void setPopupView()
    {
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup with a message and up to two buttons; a button without text is hidden, and either
/// button closes the popup.
/// </summary>
public class InformationPopup : BasePopup
{
    [SerializeField]
    Text messageText;

    [SerializeField]
    Button leftButton;

    [SerializeField]
    Text leftButtonText;

    [SerializeField]
    Button rightButton;

    [SerializeField]
    Text rightButtonText;

    void Awake()
    {
        leftButton.onClick.AddListener(() => closePopup(CloseType.CloseButton));
        rightButton.onClick.AddListener(() => closePopup(CloseType.CloseButton));
    }

    public void initNormalPopup(string message, string rightBtnText, string leftBtnText)
    {
        messageText.text = message;
        leftButtonText.text = leftBtnText;
        leftButton.gameObject.SetActive(!string.IsNullOrEmpty(leftBtnText));
        rightButtonText.text = rightBtnText;
        rightButton.gameObject.SetActive(!string.IsNullOrEmpty(rightBtnText));
    }
}

using UnityEngine.UI;

/// <summary>
/// The bonus window: a title by its type, a message and the chips of the bonus, closed by its
/// collect button.
/// </summary>
public class BonusWindow : BasePopup
{
    public enum WindowType
    {
        NL_BONUS_TITLE_NAME
    }

    /// <summary>The title of each window type, in the order of WindowType.</summary>
    static readonly string[] TITLES = { "No Limit Bonus" };

    public Text messageText;

    public Text chipsText;

    public Button collectButton;

    void Awake()
    {
        collectButton.onClick.AddListener(() => closePopup(CloseType.BYUSER));
    }

    public void setData(WindowType type, string text, long chips)
    {
        setHeaderText = TITLES[(int)type];
        messageText.text = text;
        chipsText.text = ConversionUtility.getLocalizedNumber(chips);
    }
}

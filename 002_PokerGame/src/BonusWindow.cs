/// <summary>
/// The table's bonus window.
/// </summary>
public class BonusWindow : BasePopup
{
    public enum WindowType
    {
        NL_BONUS_TITLE_NAME
    }
}

/// <summary>
/// The ad hoc message popup of the main lobby.
/// </summary>
public class AdhocBasePopup : BasePopup
{
    public void openAnimation()
    {
        showPopup();
    }
}

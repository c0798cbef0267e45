using UnityEngine.UI;

/// <summary>
/// The contextual deal offer popup.
/// </summary>
public class ContextualDealPopup : BasePopup
{
    public Image header;

    public Image topline;

    public new Image tag;

    public Text percenttext;

    public Text totalchipstext;

    public Text amounttext;

    /// <summary>The deal's script reports how its popup was closed.</summary>
    protected override void popupClosed(CloseType closeType)
    {
        base.popupClosed(closeType);
        GetComponentInParent<ContextualDealScript>().closeTracking(closeType.ToString());
    }
}

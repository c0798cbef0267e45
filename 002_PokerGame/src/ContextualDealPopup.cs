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
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup animating the conversion of gold chips to tokens.
/// </summary>
public class ConversionAnimPopup : BasePopup
{
    private static ConversionAnimPopup instance;

    public GameObject goldChipCountObj;

    public Text tokensAmountFlying;

    public static ConversionAnimPopup Instance
    {
        get
        {
            return instance;
        }
    }

    public void scaleEqualTxt()
    {
    }

    public void killConversionAnimation()
    {
    }
}

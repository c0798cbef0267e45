using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that shows the player's gold chips turned into tokens.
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

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>The token amount pops to its full size once it lands.</summary>
    public void scaleEqualTxt()
    {
        tokensAmountFlying.transform.DOScale(Vector3.one, 0.2f);
    }

    public void killConversionAnimation()
    {
        DOTween.Kill(tokensAmountFlying.transform);
    }
}

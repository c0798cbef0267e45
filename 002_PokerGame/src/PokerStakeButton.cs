/*
 * Fills one stake button in the lobby from a table template. It shows the locked or unlocked
 * image, a "small/big" blinds label where big is twice small, and the buy-in range. A click passes
 * the stored template and its enabled flag to the lobby controller. getWidth and setX let a layout
 * measure the button and place it along x.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonMessage;
using CommonLibrary;

public class PokerStakeButton : MonoBehaviour {

    public Image lockedState;
    public Image unlockedState;
    public GameObject megaBonusStakeAnim;
    public Text BuyInText;
    public Text chipAmount;
    private bool isEnabled;

    private TemplateDetailResponse template;
    /// <summary>
    /// This also activates the button and shows the mega-bonus animation only when asked, so it can
    /// be called again to repopulate an existing button.
    /// </summary>
    public void setStake(TemplateDetailResponse templateResponse, bool enable, bool isMegaBonusEnabled) {
        gameObject.SetActive(true);
        this.isEnabled = enable;
        this.template = templateResponse;
        this.megaBonusStakeAnim.SetActive(isMegaBonusEnabled);

        long smallBlind = template.smallBlind;
        long bigBlind = template.smallBlind * 2;

        lockedState.gameObject.SetActive(!isEnabled);
        unlockedState.gameObject.SetActive(isEnabled);
        // Values over 999 are normalized and smaller ones are localized. For example, a small
        // blind of 500 is localized, while its big blind of 1000 is normalized.
        var smallBlindText = (smallBlind > 999) ? ConversionUtility.getNormalizedNumber(smallBlind, 2, 4) : ConversionUtility.getLocalizedNumber(smallBlind);
        var bigBlindText = (bigBlind > 999) ? ConversionUtility.getNormalizedNumber(bigBlind, 2, 4) : ConversionUtility.getLocalizedNumber(bigBlind);
        chipAmount.text = (smallBlindText + '/' + bigBlindText);
        BuyInText.text = ConversionUtility.getNormalizedNumber(template.minBuyin, 2, 4) + " - " + ConversionUtility.getNormalizedNumber(template.maxBuyin, 2, 4);
    }

    public float getWidth {
        get { return (lockedState.rectTransform.rect.width); }
    }

    public float setX {
        set {
            // Going through Vector2 drops z, so assigning it back sets the local z to 0 while
            // keeping y.
            Vector2 v2 = this.transform.localPosition;
            v2.x = value;
            this.transform.localPosition = v2;
        }
    }

    /// <summary>
    /// The template and enabled flag passed here are the ones saved by the last setStake call.
    /// </summary>
    public void onStakeClick() {
        GamePlayUtils.playButtonClickSound();
        LobbyParentController.Instance.selectedNoLimitTemplate(template, isEnabled);
    } 
}

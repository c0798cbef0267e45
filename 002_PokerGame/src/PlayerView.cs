using System.Collections.Generic;
using DG.Tweening;
using TeenpattiMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A teen patti seat: the player, the hand cards and the seat's state. Chair 2 is the local player's,
/// whose hand keeps its full size and gets the see button after the deal.
/// </summary>
public class PlayerView : MonoBehaviour
{
    public enum PlayerStates
    {
        JOINED,
        LEFT,
        PACKED,
        DEALME,
        SEEN,
        BLIND,
        WINNERWITHOPEN,
        WINNERWITHCLOSE,
        OPENCARDS,
        SIDESHOWWIN,
        SIDESHOWLOSE,
        LOSERWITHOPEN,
        JACKPOTWIN
    }

    /// <summary>The seat's label in each state, in the order of PlayerStates.</summary>
    static readonly string[] STATE_TEXTS = { "", "", "Packed", "", "Seen", "Blind", "Winner", "Winner", "", "Won", "Lost", "Lost", "Jackpot" };

    static readonly List<string> DUMMY_CARDS = new List<string> { "AH", "KS", "QD" };

    public int chairNumber;

    public HandCards handCards;

    public Image chip;

    public Text nameText;

    public Text chipsText;

    public Text statusText;

    public Text chatText;

    public GameObject seeButton;

    public GameObject dealerIcon;

    public long playerID;

    private PlayerStates state;

    void Start()
    {
        handCards.setChairNumber(chairNumber);
    }

    public void setPlayer(TablePlayer player)
    {
        playerID = player.playerID;
        nameText.text = player.name;
        chipsText.text = ConversionUtility.getNormalizedNumber(player.chips);
        setState(PlayerStates.JOINED);
    }

    /// <summary>A new hand: the cards come back closed, ungreyed and in place, and the seat waits for its deal.</summary>
    public void startHand()
    {
        handCards.killAnimations();
        handCards.killPackAnimation();
        handCards.setNormalColor();
        handCards.resetCardsData();
        handCards.setCardPosition();
        handCards.setState(HandCards.HandCardStates.CLOSED, false);
        setState(PlayerStates.DEALME);
    }

    public PlayerStates getState()
    {
        return state;
    }

    /// <summary>
    /// A seat that left is hidden; the hand shows from the deal on, greys and gathers on a pack and
    /// opens for the results that show the cards.
    /// </summary>
    public void setState(PlayerStates state)
    {
        this.state = state;
        statusText.text = STATE_TEXTS[(int)state];
        gameObject.SetActive(state != PlayerStates.LEFT);
        seeButton.SetActive(false);
        handCards.gameObject.SetActive(state == PlayerStates.PACKED || state > PlayerStates.DEALME);
        if (state == PlayerStates.PACKED)
        {
            handCards.packAnimation();
        }
        else if (state >= PlayerStates.WINNERWITHOPEN && state != PlayerStates.WINNERWITHCLOSE)
        {
            handCards.setState(HandCards.HandCardStates.OPEN, true);
        }
    }

    /// <summary>Once the deal is over a dealt seat plays blind; the local player may then see the cards.</summary>
    public void setBlindAfterDealing()
    {
        if (state != PlayerStates.DEALME)
        {
            return;
        }
        setState(PlayerStates.BLIND);
        seeButton.SetActive(chairNumber == GamePlayConstants.MY_SEAT_POS);
    }

    public void onSeeClicked()
    {
        seeButton.SetActive(false);
        TeenpattiGameController.Instance.bottomBar.sendGamePlayMessage(TeenPattiGameData.ACTION_SEE, 0);
    }

    /// <summary>The local player's cards open with their faces; jokers turn into the cards they stand in for.</summary>
    public void openCards(List<string> cards, List<string> jokers)
    {
        handCards.setOpenCardsData(cards, jokers, jokers);
        handCards.setState(HandCards.HandCardStates.OPEN, true, true);
    }

    /// <summary>The hammer of a force side show strikes this seat's cards.</summary>
    public void showHammerHitAnimation(float delay)
    {
        handCards.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.1f).SetDelay(delay).SetLoops(2, LoopType.Yoyo);
    }

    public void showChatText(string text)
    {
        chatText.text = text;
        chatText.gameObject.SetActive(true);
        CancelInvoke("hideChatText");
        Invoke("hideChatText", 3f);
    }

    private void hideChatText()
    {
        chatText.gameObject.SetActive(false);
    }

    public void showDealerIcon(bool show, bool animate)
    {
        dealerIcon.SetActive(show);
        if (show && animate)
        {
            dealerIcon.transform.localScale = Vector3.zero;
            dealerIcon.transform.DOScale(Vector3.one, 0.3f);
        }
    }

    public void setCardDummyData()
    {
        handCards.setOpenCardsData(DUMMY_CARDS, null, null);
    }
}

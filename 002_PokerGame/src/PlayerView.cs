using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A teen patti seat: the player, the hand cards and the seat's state.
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

    public int chairNumber;

    public HandCards handCards;

    public Image chip;

    public PlayerStates getState()
    {
        return default(PlayerStates);
    }

    public void setState(PlayerStates state)
    {
    }

    public void setBlindAfterDealing()
    {
    }

    public void showHammerHitAnimation(float delay)
    {
    }

    public void showChatText(string text)
    {
    }

    public void showDealerIcon(bool a, bool b)
    {
    }

    public void setCardDummyData()
    {
    }
}
